using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorCellElements
{
	/// <summary>
	/// Draws a ColorCell
	/// </summary>
	/// <remarks>
	/// Cells will be rendered as buttons so forget about DataGridViewCheckBoxColumn-like experience.
	/// </remarks>
	public class DataGridViewColorCell : DataGridViewButtonCell
	{
		/// <summary>
		/// Draws a rectangle with the color passed on by the cells
		/// value within the cells bounds.
		/// </summary>
		/// <param name="graphics">
		/// The graphics area.
		/// </param>
		/// <param name="clipBounds">
		/// The Rectangle surrounding the part to paint.
		/// </param>
		/// <param name="cellBounds">
		/// The Rectangle surrounding the cells bounds.
		/// </param>
		/// <param name="rowIndex">
		/// The 0-based index of the row the cell is in.
		/// </param>
		/// <param name="elementState">
		/// A bitwise combination of the constants determining the state of a cell.
		/// </param>
		/// <param name="value">
		/// The cells actual value.
		/// </param>
		/// <param name="formattedValue">
		/// The value formatted by the cells formatter.
		/// </param>
		/// <param name="errorText">
		/// A message indicating a possible cell error.
		/// </param>
		/// <param name="cellStyle">
		/// The style of the cell.
		/// </param>
		/// <param name="advancedBorderStyle">
		/// The advanced border style of the cell.
		/// </param>
		/// <param name="paintParts">
		/// A bitwise combination of the constants determining what to paint.
		/// </param>
		protected override void Paint(Graphics graphics, 
			Rectangle clipBounds, 
			Rectangle cellBounds, 
			int rowIndex, 
			DataGridViewElementStates elementState, 
			object value, 
			object formattedValue, 
			string errorText, 
			DataGridViewCellStyle cellStyle, 
			DataGridViewAdvancedBorderStyle advancedBorderStyle, 
			DataGridViewPaintParts paintParts) 
		{
			// Paint the base first (paint buttons background)
			base.Paint( graphics , 
				clipBounds , 
				cellBounds , 
				rowIndex , 
				elementState , 
				value , 
				formattedValue , 
				errorText , 
				cellStyle , 
				advancedBorderStyle , 
				paintParts );
			// A cell without a value, such as the new-row placeholder's, keeps the plain button.
			if (value == null)
				return;
			// Turn the cells value into a color.
			int number = Int32.Parse(value.ToString());
			// The value is a packed 0xRRGGBB integer; e.g. 16711680 gives red 255, green 0, blue
			// 0. Bits above 24 are ignored and alpha is always 255.
			int red = (number >> 16) & 255;
			int green = (number >> 8) & 255;
			int blue = number & 255;
			Brush brush = new SolidBrush(Color.FromArgb(red,green,blue));

			// Undraw the old value first
			graphics.FillRectangle(Brushes.White, cellBounds.X+1,cellBounds.Y + 1, cellBounds.Width - 3, cellBounds.Height - 3);
			
			// Now draw the new color if the cell is displayed...
			if((elementState & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed)
			{
				// Bar spans the cell width less 12 pixels; e.g. a 60-pixel cell gets a 48-pixel
				// bar.
				graphics.FillRectangle(brush ,cellBounds.X + 5, cellBounds.Y + 8, cellBounds.Width - 12, 5);
				graphics.DrawRectangle(Pens.Black, cellBounds.X + 5, cellBounds.Y + 8, cellBounds.Width - 12, 5);
			}
			brush.Dispose();
		}//end void Paint
	}// end class DataGridViewColorCell
}// end namespace DataGridViewColorCellElements

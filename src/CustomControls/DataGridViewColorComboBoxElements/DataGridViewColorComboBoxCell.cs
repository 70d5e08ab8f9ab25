using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorComboBoxElements
{
    /// <summary>
    /// Running a DataGridView with a ColorComboBoxColumn causes an InvalidOperationException
    /// to be thrown the first time the user tends to focus at one of the column's cell.
    ///
    /// Do not let yourself be scared off.
    /// Here is a best-practice workaround:
    /// 1. Add the column to your DataGridView
    /// 2. In the constructor of your UserControl add:
    /// this.dataGridView1. 'Your DataGridView´s name goes here' BeginInit();
    /// 3. In your user controls Load event add:
    /// this.dataGridView1. 'Your DataGridView´s name goes here' EndInit();
    /// </summary>
    public class DataGridViewColorComboBoxCell : DataGridViewComboBoxCell
    {
        #region Variables
        /// <summary>
        /// Shared by all cells so the grid creates the color editing control instead of a plain
        /// combo box.
        /// </summary>
        private static Type defaultEditType = typeof(DataGridViewColorComboBoxEditingControl);
        #endregion

        #region Properties
        /// <summary>
        /// This method returns the type of the cells editing control.
        /// </summary>
        public override Type EditType
        {
            get { return defaultEditType; }
        }
        #endregion

        #region Methods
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
            // Paint the base first to get the combo boxes border and dropdown image.
            base.Paint(graphics,clipBounds,cellBounds,rowIndex,elementState,value,formattedValue,errorText,cellStyle,advancedBorderStyle,paintParts);
            // A cell without a value, such as the new-row placeholder's, keeps the plain combo box.
            if (value == null)
                return;

            // Turn the cells value into a number used to identify the correct color from the
            // underlying ColorTable.
            int number = Int32.Parse(value.ToString());
            // The value is parsed as an int because the table keys are ints. This throws if value
            // is not a number, or if the owning column is not a
            // DataGridViewColorComboBoxColumn or has no table. A number missing from the table
            // unboxes null and throws too.
            Brush brush = new SolidBrush((Color)(this.OwningColumn as DataGridViewColorComboBoxColumn).NumberedColorTable.ColorTable[number]);

            // Undraw the old value first
            graphics.FillRectangle(Brushes.White, cellBounds.X+1,cellBounds.Y + 1, cellBounds.Width - 21, cellBounds.Height - 3);

            // Now draw the new color if the cell is displayed...
            if((elementState & DataGridViewElementStates.Displayed) == DataGridViewElementStates.Displayed)
            {
                // The color bar leaves 55 pixels at the right for the number text and the dropdown
                // button; e.g. a 100-pixel cell gets a 40-pixel bar starting 5 pixels in.
                graphics.FillRectangle(brush ,cellBounds.X + 5, cellBounds.Y + 8, cellBounds.Width - 60, 5);
                graphics.DrawRectangle(Pens.Black, cellBounds.X + 5, cellBounds.Y + 8, cellBounds.Width - 60, 5);
                // The text is right-aligned at Width - 25 so it ends just left of the 20-pixel
                // dropdown area left unwiped by the white fill above.
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Far;
                sf.LineAlignment = StringAlignment.Center;
                graphics.DrawString(value.ToString(), cellStyle.Font, Brushes.Black , cellBounds.X + (cellBounds.Width - 25), cellBounds.Y + cellBounds.Height /2 ,sf);
                sf.Dispose();
            }
            brush.Dispose();
        }
        #endregion
    }
}

/*
 * Owner-draws the drop-down that edits a color combo box cell. For each item it first paints a
 * background chosen by the enabled and focus state. It then parses the item text as a number,
 * looks that number up in the NumberedColorTable of the current cell's column, and draws a bar in
 * that color with the number right-aligned after it. The edit field gets a wider bar than the list
 * rows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorComboBoxElements
{
	/// <summary>
	/// Summary description for DataGridViewColorComboBoxEditingControl.
	/// </summary>
	public class DataGridViewColorComboBoxEditingControl : DataGridViewComboBoxEditingControl
	{
		public DataGridViewColorComboBoxEditingControl()
		{
			//Specify that the owner draws the combo boxes items so that we can
			//draw color within the combo box.
			this.DrawMode = DrawMode.OwnerDrawFixed;

			//Since we draw all items ourselves the right value would never be seen.
			this.DropDownStyle = ComboBoxStyle.DropDownList;
			
			// MaxLength 25 caps the length of the text held by the control.
			this.MaxLength = 25;			

		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			Rectangle r = e.Bounds;	
			// Background order: a disabled control gets the system Control color, a focused item
			// gets Highlight, and any other item gets white.
			if(this.Enabled)
			{
				if((e.State & DrawItemState.Focus) == DrawItemState.Focus)
				{
					e.Graphics.FillRectangle(SystemBrushes.Highlight,r);
				}
				else
				{
					e.Graphics.FillRectangle(Brushes.White,r);
				}
			}
			else
			{
				e.Graphics.FillRectangle(SystemBrushes.Control,r);
			}
			// Index is -1 when there is no item to draw, such as an empty selection, and the else
			// branch then draws only a yellow strip.
			if (e.Index > -1)
			{				

				Object item = this.Items[e.Index];
				// Parsing throws a FormatException if the item text is not an integer.
				int number = Int32.Parse(item.ToString());
				// The lookup throws when the current cell's column is not a
				// DataGridViewColorComboBoxColumn, has no table, or lacks this number, because
				// unboxing the missing entry fails.
				Brush brush = new SolidBrush((Color)(this.EditingControlDataGridView.CurrentCell.OwningColumn as DataGridViewColorComboBoxColumn).NumberedColorTable.ColorTable[number]);
				StringFormat sf = new StringFormat();
				sf.Alignment = StringAlignment.Far;
				sf.LineAlignment = StringAlignment.Center;
				
				// A focused item gets the list layout first, and when it is also the selected item
				// in the edit field, the edit layout is drawn over it.
				if((e.State & DrawItemState.Focus) == DrawItemState.Focus)
				{
					e.Graphics.FillRectangle(brush ,r.X + 6, r.Y + 5, r.Width - 40, 5);
					e.Graphics.DrawRectangle(Pens.Black, r.X + 6, r.Y + 5, r.Width - 40, 5);						
					e.Graphics.DrawString(item.ToString(), e.Font, Brushes.Black , r.X + (r.Width - 5), r.Y + r.Height /2 ,sf);

					if((e.State & DrawItemState.Selected) == DrawItemState.Selected 
						&& (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
					{						
						e.Graphics.FillRectangle(brush ,r.X + 2, r.Y + 5, r.Width - 36, 5);
						e.Graphics.DrawRectangle(Pens.Black, r.X + 2, r.Y + 5, r.Width - 36, 5);						
						e.Graphics.DrawString(item.ToString(), e.Font, Brushes.Black , r.X + (r.Width - 5), r.Y + r.Height /2 ,sf);
					}
				}
				else if((e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit)
				{
					// Edit-field layout with r.Width 100: the bar starts at X+2 and is 64 wide,
					// against X+6 and 60 wide in the list, and the number ends at X+95.
					e.Graphics.FillRectangle(brush ,r.X + 2, r.Y + 5, r.Width - 36, 5);
					e.Graphics.DrawRectangle(Pens.Black, r.X + 2, r.Y + 5, r.Width - 36, 5);						
					e.Graphics.DrawString(item.ToString(), e.Font, Brushes.Black , r.X + (r.Width - 5), r.Y + r.Height /2 ,sf);

				}
				else
				{
					e.Graphics.FillRectangle(brush ,r.X + 6, r.Y + 5, r.Width - 40, 5);
					e.Graphics.DrawRectangle(Pens.Black, r.X + 6, r.Y + 5, r.Width - 40, 5);						
					e.Graphics.DrawString(item.ToString(), e.Font, Brushes.Black , r.X + (r.Width - 5), r.Y + r.Height /2 ,sf);
				}
				
				brush.Dispose();
				sf.Dispose();
								
			}
			else
			{
				e.Graphics.FillRectangle(Brushes.Yellow ,r.X + 5, r.Y - 5, r.Width - 10, 5);
			}
		}
	}
}

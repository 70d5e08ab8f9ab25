using System.Collections;
using System.Windows.Forms;

namespace Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorCellElements
{
	/// <summary>
	/// Summary description for DataGridViewColorColumn.
	/// </summary>
	public class DataGridViewColorColumn : DataGridViewButtonColumn
	{				
		#region Variables
		/// <summary>
		/// Stored for callers; the cells decode their color from their own value and never read
		/// this list.
		/// </summary>
		private ArrayList colorTable;
		#endregion

		#region Constructors
		public DataGridViewColorColumn()
		{
			// Setting CellTemplate in code rather than in the designer lets the column resize
			// freely.
			this.ColorTable = null;			
			//Setting the cell template in the constructor makes this column resizable
			//to any width. When specifying the DataGridViewColorCell in the designers
			//Columns[index].CellTemplate property, the maximum width of the
			//column is limited by the size of the cell.
			CellTemplate = new DataGridViewColorCell();
		}

		public DataGridViewColorColumn(ArrayList colors)
		{
			this.ColorTable = colors;			
			//Setting the cell template in the constructor makes this column resizable
			//to any width. When specifying the DataGridViewColorCell in the designers
			//Columns[index].CellTemplate property, the maximum width of the
			//column is limited by the size of the cell.
			CellTemplate = new DataGridViewColorCell();
		}
		#endregion

		#region Properties
		public ArrayList ColorTable 
		{
			get { return colorTable; }
			set { colorTable = value; }
		}
		#endregion
	}
}

using System.Windows.Forms;
using Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen;

namespace Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorComboBoxElements
{
    /// <summary>
    /// Summary description for DataGridViewColorComboBoxColumn.
    /// </summary>
    public class DataGridViewColorComboBoxColumn : DataGridViewComboBoxColumn
    {

        #region Variables
        /// <summary>
        /// Lookup table shared by every cell in this column; cells read it through OwningColumn
        /// when painting.
        /// </summary>
        private NumberedColorTable colorTable;
        #endregion

        #region Constructors
        public DataGridViewColorComboBoxColumn()
        {
            
            // A column built this way must get NumberedColorTable set before any cell paints, or
            // painting throws.
            this.NumberedColorTable = null;			
            //Setting the cell template in the constructor makes this column resizable
            //to any width. When specifying the DataGridViewColorComboBoxCell in the designers
            //Columns[index].CellTemplate property, the maximum width of the
            //column is limited by the size of the cell.
            CellTemplate = new DataGridViewColorComboBoxCell();
        }

        public DataGridViewColorComboBoxColumn(NumberedColorTable table)
        {
            this.NumberedColorTable = table;			
            //Setting the cell template in the constructor makes this column resizable
            //to any width. When specifying the DataGridViewColorComboBoxCell in the designers
            //Columns[index].CellTemplate property, the maximum width of the
            //column is limited by the size of the cell.
            CellTemplate = new DataGridViewColorComboBoxCell();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Replacing the table does not repaint by itself; cells pick it up the next time they are
        /// drawn.
        /// </summary>
        public NumberedColorTable NumberedColorTable 
        {
            get { return colorTable; }
            set { colorTable = value; }
        }
        #endregion

    }
}

using System.Drawing;
using System.Windows.Forms;
using Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorCellElements;
using Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorComboBoxElements;
using Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen;
using Xunit;

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	/// <summary>
	/// Draws a grid with one column, one row and the new-row placeholder on a shown form and reads
	/// back the middle of the colour bar that the cell of the row paints.
	/// </summary>
	public class FarbSpaltenTests
	{
		[Fact]
		public void FarbZelleMaltIhrenWertAlsBalken()
		{
			Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), BalkenFarbe(new DataGridViewColorColumn(), "16711680").ToArgb());
		}

		[Fact]
		public void FarbComboZelleMaltDieFarbeIhrerNummer()
		{
			NumberedColorTable tabelle = new NumberedColorTable(new[] { Color.FromArgb(0, 0, 255), Color.FromArgb(0, 160, 0) }, 7);
			DataGridViewColorComboBoxColumn spalte = new DataGridViewColorComboBoxColumn(tabelle);
			spalte.Items.AddRange(tabelle.Numbers);

			Assert.Equal(Color.FromArgb(0, 160, 0).ToArgb(), BalkenFarbe(spalte, "8").ToArgb());
		}

		private static Color BalkenFarbe(DataGridViewColumn spalte, string wert)
		{
			using (Form form = new Form())
			{
				DataGridView grid = new DataGridView();
				grid.Dock = DockStyle.Fill;
				// The grid also shows the new-row placeholder, whose cell has no value.
				grid.AllowUserToAddRows = true;
				spalte.Width = 100;
				grid.Columns.Add(spalte);
				form.Controls.Add(grid);
				form.Show();
				grid.Rows.Add(wert);

				Rectangle zelle = grid.GetCellDisplayRectangle(0, 0, false);
				using (Bitmap bild = new Bitmap(grid.Width, grid.Height))
				{
					grid.DrawToBitmap(bild, new Rectangle(0, 0, grid.Width, grid.Height));
					// The bar starts 5 pixels in and runs from 8 to 13 pixels down.
					return bild.GetPixel(zelle.X + 20, zelle.Y + 10);
				}
			}
		}
	}
}

/*
 * Builds a window whose DataGridView is bound to the layer list of a LayerEinstellungenManager,
 * read from the path in the first argument or, without one, by the parameterless constructor. Four
 * columns are bound by property name, and the ACI column is a colour combo box that draws from the
 * manager's ACI table. One button takes over the ACI colours as screen colours and repaints the
 * grid; the other saves. The grid stays in BeginInit while its columns and data source are set,
 * and EndInit runs only when the form loads.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorCellElements;
using Ellelor.Stahl3D.EinstellungenDLG.CustomControls.DataGridViewColorComboBoxElements;
using Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen;

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerExample
{
	/// <summary>
	/// Does the host settings dialog's part: shows the layers of a LAYER.CFG in a grid with both
	/// colour columns, takes over the ACI colours and saves.
	/// </summary>
	internal static class Program
	{
		[STAThread]
		private static void Main(string[] args)
		{
			LayerEinstellungenManager manager = args.Length > 0 ? new LayerEinstellungenManager(args[0]) : new LayerEinstellungenManager();

			DataGridView grid = new DataGridView();
			((ISupportInitialize)grid).BeginInit();
			grid.Dock = DockStyle.Fill;
			// Only the four columns below appear; the other properties of each layer row get no
			// column.
			grid.AutoGenerateColumns = false;
			// Without this the grid shows a new-row placeholder whose cells have no value; the
			// layer list has exactly the rows that were read.
			grid.AllowUserToAddRows = false;

			grid.Columns.Add(Spalte(new DataGridViewTextBoxColumn(), "Inhalt"));
			grid.Columns.Add(Spalte(new DataGridViewTextBoxColumn(), "Layer"));
			DataGridViewColorComboBoxColumn aciSpalte = new DataGridViewColorComboBoxColumn(manager.ACI);
			// Numbers holds the table's numbers as strings, such as "1", "30" or "255", which
			// matches the string values of AutoCADFarbe.
			aciSpalte.Items.AddRange(manager.ACI.Numbers);
			grid.Columns.Add(Spalte(aciSpalte, "AutoCADFarbe"));
			grid.Columns.Add(Spalte(new DataGridViewColorColumn(), "ScreenColor"));
			grid.DataSource = manager.LayerList;

			Button uebernehmen = new Button();
			uebernehmen.Text = "ACI-Farben übernehmen";
			uebernehmen.AutoSize = true;
			// LayerList is a plain List, so changing ScreenColor in its rows does not notify the
			// grid; without Refresh the old colours stay visible.
			uebernehmen.Click += delegate { manager.uebernehmeAcadFarben(); grid.Refresh(); };

			Button speichern = new Button();
			speichern.Text = "Speichern";
			speichern.Click += delegate { manager.saveLayerList(); };

			FlowLayoutPanel knoepfe = new FlowLayoutPanel();
			knoepfe.Dock = DockStyle.Bottom;
			knoepfe.AutoSize = true;
			knoepfe.Controls.Add(uebernehmen);
			knoepfe.Controls.Add(speichern);

			Form form = new Form();
			form.Text = "Layer";
			form.Width = 640;
			form.Height = 400;
			form.Controls.Add(grid);
			form.Controls.Add(knoepfe);
			form.Load += delegate { ((ISupportInitialize)grid).EndInit(); };
			Application.Run(form);
		}

		/// <summary>
		/// The same string serves as the bound property and as the header, so each header shows the
		/// property name.
		/// </summary>
		private static DataGridViewColumn Spalte(DataGridViewColumn spalte, string eigenschaft)
		{
			spalte.DataPropertyName = eigenschaft;
			spalte.HeaderText = eigenschaft;
			return spalte;
		}
	}
}

using System.Collections.Generic;

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
	/// <summary>
	/// The layer settings of one settings file, in file order; a DataGridView can bind to it.
	/// </summary>
	public class LayerList : List<LayerEinstellung>
	{
	}
}

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
	/// <summary>
	/// Holds the pens and their values for the drawing output; the manager creates it and hands
	/// it out.
	/// </summary>
	public class IsbCadStifte
	{
	}
}

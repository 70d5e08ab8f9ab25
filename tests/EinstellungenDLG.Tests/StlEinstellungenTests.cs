using Xunit;

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	public class StlEinstellungenTests : AppDataTest
	{
		[Fact]
		public void LiestProfilgruppenUndSchreibtNeueSortierung()
		{
			Datei("stlProfilSortierung.cfg", "# Sortierung", ":HEA", "HEB", "# Gruppen", ":IPE", "IPE");

			StlEinstellungen stl = new StlEinstellungen();

			Assert.Equal(new object[] { "HEA", "IPE" }, stl.Profilgruppen.ToArray());
			Assert.Equal(new object[] { "HEB", "IPE" }, stl.ProfilgruppenVerwendet.ToArray());

			stl.resetListen();
			stl.addSortierung("IPE");
			stl.addSortierung("HEA");
			stl.writeConfigFile();

			Assert.Equal(new[] { "# Sortierung", "# Gruppen", ":HEA", ":IPE", "IPE", "HEA" }, Zeilen("stlProfilSortierung.cfg"));
		}
	}
}

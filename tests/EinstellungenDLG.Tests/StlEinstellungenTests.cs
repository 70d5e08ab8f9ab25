/*
 * Checks how StlEinstellungen reads and writes stlProfilSortierung.cfg. Lines starting with ":"
 * become the profile groups without their colon, and other non-comment lines become the groups in
 * use. Writing from the parameterless constructor keeps comments and groups and appends the new
 * sort order. Created with a name, it writes only the new order.
 */
using System.Linq;
using System.Windows.Forms;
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
			// getNextProfil steps through the profile groups in file order and returns null after
			// the last one.
			Assert.Equal(new[] { "HEA", "IPE", null }, new[] { stl.getNextProfil(), stl.getNextProfil(), stl.getNextProfil() });

			stl.resetListen();
			stl.addSortierung("IPE");
			stl.addSortierung("HEA");
			stl.writeConfigFile();

			// Comments come first, then the groups with their colons, then the sort order added
			// after resetListen; the old "HEB" and "IPE" lines are gone.
			Assert.Equal(new[] { "# Sortierung", "# Gruppen", ":HEA", ":IPE", "IPE", "HEA" }, Zeilen("stlProfilSortierung.cfg"));
		}

		[Fact]
		public void MitNamenAngelegtSchreibtSieNurDieNeueSortierung()
		{
			// This constructor shows its name in a message box; the timer closes it.
			Timer schliessen = new Timer();
			schliessen.Interval = 200;
			// Every 200 ms, all open forms are closed, which ends the message box shown by the
			// constructor.
			schliessen.Tick += delegate { foreach (Form f in Application.OpenForms.Cast<Form>().ToArray()) f.Close(); };
			schliessen.Start();
			StlEinstellungen stl = new StlEinstellungen("stlProfilSortierung");
			schliessen.Dispose();

			stl.resetListen();
			stl.addSortierung("HEA");
			stl.writeConfigFile();

			// No file was written beforehand, and the saved file holds only the new sort order,
			// without comments or groups.
			Assert.Equal(new[] { "HEA" }, Zeilen("stlProfilSortierung.cfg"));
		}
	}
}

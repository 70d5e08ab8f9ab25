/*
 * Checks how the manager reads a LAYER.CFG into its layer rows and keys, fills missing keys with
 * defaults, and reads the plate colours. It also checks that saving writes LAYER.CFG, two Lisp
 * files and PlateColors.cfg, and that it reloads to the same values. Each test writes its files
 * into the temporary config folder of AppDataTest, then builds a new manager from them.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen;
using Xunit;

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	public class LayerEinstellungenManagerTests : AppDataTest
	{
		/// <summary>
		/// Fields are separated by tabs and by runs of spaces alike, and both lines still split
		/// into eight values.
		/// </summary>
		private const string ProfilZeile = "LAYER:Profile \tS3D_PROFILE  1\tCONTINUOUS   7  Standard\t3  16711680";
		private const string BlechZeile  = "LAYER:Bleche  S3D_BLECHE   30  DASHED  5  Fein  4  0";

		[Fact]
		public void LaedtLayerZeilenUndAlleSchluessel()
		{
			// The lines starting with "#" or ":" are not read as layers, so ":LAYER:Kommentar" is
			// not counted among the two layers.
			string pfad = Datei("LAYER.CFG",
				"# Layer-Konfiguration",
				":LAYER:Kommentar S3D_KOMMENTAR 1 2 3 4 5 6",
				ProfilZeile,
				BlechZeile,
				"BGCOLOR:\t\t255",
				"BGCOLOR_3D_WIN:\t\t13158600",
				"FARBVERLAUF: \t0",
				"ElColor_Fundamente:\t8421504",
				"MASZTEXTFONT: Courier",
				"MASZTEXTGR_GESAMT: 4.5",
				"MASZTEXTGR_DETAIL: 3.25",
				"MASZTEXTGR_ADDITION: 2.1",
				"POSTEXTGR_ANBAUTEILE: 6.5",
				"SCHR_DARST_UEBS: 1",
				"POSBEZCHN_ATTRIB: 1",
				"KPL_PRJ_MODE_ATTRIB: 1",
				"BemUeb_Globalfaktor: 2.5",
				"BemUeb_InnenAbstand: 150",
				"BemUeb_Ueberstand: 120",
				"BemUeb_Schraegstrich: 80",
				"BemUeb_TextGroesse: 250",
				"BemUeb_AbstandMaszL: 900",
				"MO_VOUTEN_ELEMENT: 2",
				"MO_VOUTEN_LAENGE_DEFAULT: 1750.5");

			LayerEinstellungenManager m = new LayerEinstellungenManager(pfad);

			Assert.Equal(2, m.LayerList.Count);
			LayerEinstellung le = m.LayerList[0];
			Assert.Equal(new[] { "Profile", "S3D_PROFILE", "1", "CONTINUOUS", "7", "Standard", "3", "16711680" },
				new[] { le.Inhalt, le.Layer, le.AutoCADFarbe, le.AutoCADText, le.IsbCadStift, le.IsbCadText, le.IsbCadLayerNr, le.ScreenColor });
			Assert.Equal("S3D_BLECHE", m.LayerList[1].Layer);

			// Colours are read as integers in 0xRRGGBB form: 255 is blue (0,0,255), 13158600 is
			// 0xC8C8C8, a grey of 200, and 8421504 is a grey of 128.
			Assert.Equal(new object[] { Color.FromArgb(0, 0, 255).ToArgb(), Color.FromArgb(200, 200, 200).ToArgb(), 0, Color.FromArgb(128, 128, 128).ToArgb(), "Courier",
			                            4.5, 3.25, 2.1, 6.5, 1, 1, 1, 2.5, 150.0, 120.0, 80.0, 250.0, 900.0, 2, 1750.5 }, Schluessel(m));
		}

		[Fact]
		public void FehlendeSchluesselUndLeereSchriftBehaltenIhreVorgaben()
		{
			// The file has only one layer line and an empty MASZTEXTFONT value, so every key
			// checked below keeps its default, with "Arial" as the font.
			LayerEinstellungenManager m = new LayerEinstellungenManager(Datei("LAYER.CFG", ProfilZeile, "MASZTEXTFONT:"));

			Assert.Equal(new object[] { Color.White.ToArgb(), Color.LightGray.ToArgb(), 1, Color.White.ToArgb(), "Arial",
			                            3.5, 2.5, 1.8, 5.0, 2, 0, 0, 1.0, 200.0, 200.0, 100.0, 200.0, 1000.0, 0, 1500.0 }, Schluessel(m));
		}

		/// <summary>
		/// The values of all keys the reader knows, colours as ARGB, in the order of the tests' expectations.
		/// </summary>
		private static object[] Schluessel(LayerEinstellungenManager m)
		{
			return new object[] { m.BgColor.ToArgb(), m.BgColor_3D_Win.ToArgb(), m.set_BK_Farbverlauf, m.ElColor_Fundamente.ToArgb(), m.maszTextFont,
			                      m.mTextGr_Gesamt, m.mTextGr_Detail, m.mTextGr_AddMasz, m.mTextGr_PosAbtl,
			                      m.uebSchraubenDarstellung, m.iPosBezAnsicht_Att, m.iKplProjektion_Att,
			                      m.BU_Globalfaktor, m.BU_InnenAbstand, m.BU_Ueberstand, m.BU_Schraegstrich, m.BU_TextGroesse, m.BU_AbstandMaszL,
			                      m.MO_Voutenelement, m.MO_default_VoutenLaenge };
		}

		[Fact]
		public void PlattenfarbenKommenAusPlateColorsOderSindGelb()
		{
			string pfad = Datei("LAYER.CFG", ProfilZeile);
			Color[] ohneDatei = Plattenfarben(new LayerEinstellungenManager(pfad));
			// Without a PlateColors.cfg, all six plate colours are (240,240,0).
			Assert.All(ohneDatei, c => Assert.Equal(Color.FromArgb(240, 240, 0), c));

			// Each line maps, in this order, to general plates, stiffeners, head plates, fin
			// plates, gusset plates and radial fin plates; an "rgb r g b" value gives the colour.
			Datei("PlateColors.cfg",
				"# Blechfarben",
				"Allgemein:\t\trgb 1 2 3",
				"Steifen:\t\trgb 10 20 30",
				"Kopfplatten:\t\trgb 40 50 60",
				"Fahnenbleche:\t\trgb 70 80 90",
				"Knotenbleche:\t\trgb 100 110 120",
				"Radialsteifen:\t\trgb 130 140 150");
			Color[] ausDatei = Plattenfarben(new LayerEinstellungenManager(pfad));

			Assert.Equal(new[] { Color.FromArgb(1, 2, 3), Color.FromArgb(10, 20, 30), Color.FromArgb(40, 50, 60),
			                     Color.FromArgb(70, 80, 90), Color.FromArgb(100, 110, 120), Color.FromArgb(130, 140, 150) }, ausDatei);
		}

		private static Color[] Plattenfarben(LayerEinstellungenManager m)
		{
			return new[] { m.ElColor_PlatesGeneral, m.ElColor_Stiffeners, m.ElColor_HeadPlates,
			               m.ElColor_FinPlates, m.ElColor_GussetPlates, m.ElColor_RadFinPlates };
		}

		[Fact]
		public void SpeichertLayerSchluesselLispDateienUndPlattenfarben()
		{
			// The file mixes a comment, two layers, an indented line, an empty line and BGCOLOR 0,
			// so these tests cover what saving keeps and what it rewrites.
			string pfad = Datei("LAYER.CFG", "# Layer", ProfilZeile, BlechZeile, "   eingerueckt", "", "BGCOLOR:\t0");
			LayerEinstellungenManager m = new LayerEinstellungenManager(pfad);
			m.LayerList[1].Layer = "S3D_NEU";
			m.LayerList[1].AutoCADFarbe = "5";
			m.BgColor = Color.FromArgb(0, 0, 255);
			m.BgColor_3D_Win = Color.FromArgb(200, 200, 200);
			m.mTextGr_Detail = 3.25;
			m.iKplProjektion_Att = 1;
			m.MO_Voutenelement = 2;
			m.MO_default_VoutenLaenge = 1750.5;
			m.ElColor_Stiffeners = Color.FromArgb(10, 20, 30);

			m.saveLayerList();

			string[] cfg = Zeilen("LAYER.CFG");
			// The comment line stays first, and the layer lines follow in their order. Then come
			// the keys with their new values, with a ":" line and a ":" header before the next
			// group. Layer lines are cut at their first space because the spacing after it is not
			// checked.
			Assert.Equal(new[] { "# Layer", "LAYER:Profile", "LAYER:Bleche", "BGCOLOR:\t\t255", ":", ":Hintergrundfarbe 3D-Modeller", "BGCOLOR_3D_WIN:\t\t13158600" },
				cfg.Take(7).Select(z => z.StartsWith("LAYER:") ? z.Substring(0, z.IndexOf(' ')) : z));
			Assert.Contains(":Optionen für Makros - Default-Werte", cfg);
			Assert.Contains("MO_VOUTEN_LAENGE_DEFAULT:\t\t1750.5", cfg);

			LayerEinstellungenManager geladen = new LayerEinstellungenManager(pfad);
			// Reloading shows that the changed name and ACI number of the second layer survive,
			// and that the untouched ScreenColor of the first is written back unchanged.
			Assert.Equal(new[] { "S3D_PROFILE", "S3D_NEU" }, geladen.LayerList.Select(l => l.Layer));
			Assert.Equal("5", geladen.LayerList[1].AutoCADFarbe);
			Assert.Equal("16711680", geladen.LayerList[0].ScreenColor);
			Assert.Equal(Schluessel(m), Schluessel(geladen));
			Assert.Equal(Color.FromArgb(10, 20, 30), geladen.ElColor_Stiffeners);

			// The dimensioning values also go into bemaszungs_config.lsp: mTextGr_Detail as sg25
			// and iKplProjektion_Att as KplProjMode. The macro default length goes into
			// makro_defaults.lsp.
			Assert.Contains("    (setq sg25 3.25)", Zeilen("bemaszungs_config.lsp"));
			Assert.Contains("    (setq KplProjMode 1)", Zeilen("bemaszungs_config.lsp"));
			Assert.Contains("    (setq _Vouten_Default_Laenge 1750.5)", Zeilen("makro_defaults.lsp"));
			Assert.Contains("Steifen:\t\trgb 10 20 30", Zeilen("PlateColors.cfg"));

			// Saving also works where none of the files exists yet, as on a first run.
			foreach (string datei in Directory.GetFiles(ConfigOrdner))
				File.Delete(datei);
			m.saveLayerList();
			// With the folder empty, saving creates all four files, LAYER.CFG, both Lisp files and
			// PlateColors.cfg, from the manager's values, so BGCOLOR still carries the blue set
			// above.
			Assert.Equal(4, Directory.GetFiles(ConfigOrdner).Length);
			Assert.Contains("BGCOLOR:\t\t255", Zeilen("LAYER.CFG"));
		}

		[Fact]
		public void SpeichertSchluesselVorDenLayerZeilen()
		{
			// The key comes before the layer lines here; after a save and a reload, both layers
			// are still there and BGCOLOR 0 is still black.
			string pfad = Datei("LAYER.CFG", "BGCOLOR: 0", ProfilZeile, BlechZeile);

			new LayerEinstellungenManager(pfad).saveLayerList();

			LayerEinstellungenManager geladen = new LayerEinstellungenManager(pfad);
			Assert.Equal(new[] { "S3D_PROFILE", "S3D_BLECHE" }, geladen.LayerList.Select(l => l.Layer));
			Assert.Equal(Color.FromArgb(0, 0, 0), geladen.BgColor);
		}

		[Fact]
		public void LayerNamenUndScreenColorsWachsenNichtBeimLesen()
		{
			LayerEinstellungenManager m = new LayerEinstellungenManager(Datei("LAYER.CFG", ProfilZeile, BlechZeile));

			// The names list holds each layer once, in file order.
			Assert.Equal(2, m.LayerNamen.Count);
			Assert.Equal(new object[] { "S3D_PROFILE", "S3D_BLECHE" }, m.LayerNamen.ToArray());

			m.uebernehmeAcadFarben();
			// ACI 1 is red, and ACI 30 is hue 30 degrees at full value: 255*30/60 = 127 gives
			// (255,127,0).
			Assert.Equal(new object[] { Color.FromArgb(255, 0, 0), Color.FromArgb(255, 127, 0) }, m.ScreenColors.ToArray());
		}

		[Fact]
		public void UebernimmtAcadFarbenAlsBildschirmfarben()
		{
			LayerEinstellungenManager m = new LayerEinstellungenManager(Datei("LAYER.CFG", ProfilZeile, BlechZeile));
			// The old value "0" is overwritten, so taking over does not depend on what ScreenColor
			// held before.
			m.LayerList[0].ScreenColor = "0";

			m.uebernehmeAcadFarben();

			Assert.Equal("16711680", m.LayerList[0].ScreenColor);
			// The colour is stored as a decimal string of red<<16 | green<<8 | blue, so
			// (255,127,0) gives 16744192.
			Assert.Equal(((255 << 16) | (127 << 8)).ToString(), m.LayerList[1].ScreenColor);
		}
	}
}

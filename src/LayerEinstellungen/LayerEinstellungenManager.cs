/*
 * Loads layer, colour, dimension-text and macro settings from a line-based settings file of "KEY:
 * value" entries and a separate plate-colour file, and writes them back. The constructors read
 * both files into fields, and the field initializers stay in effect for any key the files lack.
 * Callers read and change the values through the properties and then call saveLayerList. That call
 * rewrites the settings file, regenerates two AutoLISP files from the same fields, and rewrites
 * the plate-colour file. Colours are stored in the files as packed 24-bit RGB integers or as "rgb
 * R G B" triples.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using System.IO;

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
	/// <summary>
	/// Summary description for LayerEinstellungenManager.
	/// </summary>
	public class LayerEinstellungenManager
	{
		/// <summary>
		/// Background colour of the 2D window. Written to the settings file as a packed RGB integer
		/// under BGCOLOR.
		/// </summary>
		private Color bgColor      = Color.White;
		private Color bgColor_3D_Win   = Color.LightGray;

		private int          BK_Farbverlauf = 1;
		// AutoCAD
		private LayerList           layerList;

		// Screen
		private ArrayList           layerNamen;
		/// <summary>
		/// Shared buffer for the ScreenColors getter and uebernehmeAcadFarben. Both clear and
		/// refill it, so a reference taken earlier changes with the next call.
		/// </summary>
		private ArrayList           screenColors;

		// Other
		private ACadColorIndex      aci;			// hält die Farbwerte für 255 AutoCAD Farben
		private IsbCadStifte        isbcadStifte;	// hält alle möglichen IsbCadStifte und Werte zur Zeichnungsausgabe

		// Mengenermittlung
		private Color elColor_Fundamente   = Color.White;

		/// <summary>
		/// Plate colours are loaded from and saved to the separate plate-colour file, not the main
		/// settings file. ReadPlateColors replaces these defaults whether or not that file exists.
		/// </summary>
		private Color elColor_PlatesGeneral   = Color.Yellow;
		private Color elColor_HeadPlates      = Color.Yellow;
		private Color elColor_Stiffeners      = Color.Yellow;
		private Color elColor_FinPlates       = Color.Yellow;
		private Color elColor_GussetPlates    = Color.Yellow;
		private Color elColor_RadFinPlates    = Color.Yellow;
		/// <summary>
		/// Prefixes of the plate-colour file. The index order is tied to the i==0..5 branches in
		/// ReadPlateColors and writePlateColors, so reordering this array swaps which property each
		/// line feeds.
		/// </summary>
		private string[] Identifier = {"Allgemein:", "Steifen:", "Kopfplatten:", "Fahnenbleche:", "Knotenbleche:", "Radialsteifen:"};

		/// <summary>
		/// Only the first whitespace-separated word survives a reload, because separateString
		/// returns one token, so "Times New Roman" would come back as "Times".
		/// </summary>
		string MaszTextFont = "Arial";
		/// <summary>
		/// Text heights for dimension output. Besides the settings file, they are written into the
		/// Lisp file built by writeLispConfigFileForWSZ.
		/// </summary>
		double MTextGr_Gesamt = 3.5;
		double MTextGr_Detail = 2.5;
		double MTextGr_AddMasz = 1.8;
		double MTextGr_PosAbtl    = 5.0;

		int PosBezAnsicht_Att = 0;
		int kplProjektion_Att = 0;
		/// <summary>
		/// Bolt display mode in the overview. The header written by writeConfigFile documents 2 as
		/// full, 1 as symbolic and 0 as none.
		/// </summary>
		int UebSchraubenDarstellung = 2;

		/// <summary>
		/// Overview dimensioning parameters, saved under the BemUeb_ keys. Parsing and writing use
		/// en-US number format, so a decimal point is used.
		/// </summary>
		double BemUeb_Globalfaktor = 1.0;
		double BemUeb_InnenAbstand = 200.0;
		double BemUeb_Ueberstand   = 200.0;
		double BemUeb_Schraegstrich  = 100.0;
		double BemUeb_TextGroesse    = 200.0;
		double BemUeb_AbstandMaszL   = 1000.0;

		/// <summary>
		/// Macro defaults. They go to the settings file and to makro_defaults.lsp.
		/// </summary>
		double MO_VoutenLaenge    = 1500.0;
		int MO_opt_Voutenelement = 0;

		/// <summary>
		/// Path of the main settings file. The plate-colour and Lisp paths do not follow it; they
		/// are always built under the user's ApplicationData folder.
		/// </summary>
		string  configFilePath;
		string PlatesColorFilePath;


		#region constructors

		public LayerEinstellungenManager()
		{
			// Default location is <ApplicationData>\CASta-C\config\LAYER.CFG.
			configFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CASta-C\config\" + "LAYER.CFG";

			// The settings file must be read before the plate colours are loaded, although the two
			// do not depend on each other's values.
			initManager(configFilePath);
			initPlateColors();
		}


		public LayerEinstellungenManager(string configFilePath)
		{
			this.configFilePath = configFilePath;

			initManager(configFilePath);
			initPlateColors();
		}


		#endregion constructors

		private void initPlateColors()
		{
			PlatesColorFilePath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + @"\CASta-C\config\" + "PlateColors.cfg";
			ReadPlateColors(PlatesColorFilePath);
		}

		private void initManager(string configFilePath)
		{
			// The collections are created before reading, so the list and the helper objects exist
			// even when the file cannot be read.
			layerNamen     = new ArrayList();
			screenColors   = new ArrayList();
			aci            = new ACadColorIndex();
			isbcadStifte   = new IsbCadStifte();
			layerList      = new LayerList();

			try
			{
				// Any read or parse error is shown in a message box and then swallowed. Values
				// read before the failing line are kept, and the rest keep their defaults.
				readConfigFile(configFilePath);
			}
			catch(Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message);
			}
		}

		private void readConfigFile(string fullQualifFileName)
		{
			// FileMode.Open throws if the file does not exist. The exception is caught in
			// initManager; using closes the file on any read error too.
			using (FileStream fs = new FileStream(fullQualifFileName, FileMode.Open))
			if(fs != null)
			{
				StreamReader sr  = new StreamReader(fs);
				// Lines beginning with '#' or ':' are comments. Other lines are tested against
				// every key prefix by separate ifs, and lines matching none are ignored.
				string line      = null;  // the line which is read actually

				// Reads until Peek returns -1 at the end of the stream.
				while(sr.Peek() != -1)
				{
					line = sr.ReadLine();

					if(!line.StartsWith("#") && !line.StartsWith(":"))
					{
						if(line.StartsWith("LAYER:"))
						{
							// Strips the six characters of "LAYER:" and splits the rest on spaces
							// and tabs. Runs of separators yield empty tokens, which the loop
							// below drops.
							line = line.Remove(0,6);
							char[]   delimiters = new char[] { ' ', '\t'};
							string[] substrings = line.Split(delimiters);
							ArrayList aL        = new ArrayList();

							foreach(string s in substrings)
								if (!s.Equals(""))
									aL.Add(s);

							// A LAYER line needs at least eight tokens, or aL[7] throws and stops
							// the whole read in initManager. Extra tokens are ignored, and a name
							// containing a space shifts every later column.
							string inhalt         = aL[0].ToString();
							string layer          = aL[1].ToString();
							string acadFarbe      = aL[2].ToString();
							string acadText       = aL[3].ToString();
							string isbStift       = aL[4].ToString();
							string isbText        = aL[5].ToString();
							string layerNr        = aL[6].ToString();
							string screenColor    = aL[7].ToString();

							// The column order in the file is content, layer, AutoCAD colour,
							// AutoCAD text, pen, pen text, layer number, screen colour.
							// writeConfigFile emits the columns in the same order.
							LayerEinstellung le   = new LayerEinstellung(inhalt, layer, isbStift, isbText, acadFarbe, acadText, layerNr, screenColor);
							layerList.Add(le);
						}

						if(line.StartsWith("BGCOLOR:"))
						{
							// ReadFarbInfo takes the last token after the key as a packed RGB
							// integer; for example, 16744448 gives R=255, G=128, B=0.
							bgColor = ReadFarbInfo(line, "BGCOLOR:");
						}

						if(line.StartsWith("BGCOLOR_3D_WIN:"))
						{
							bgColor_3D_Win = ReadFarbInfo(line, "BGCOLOR_3D_WIN:");
						}

						// Farbverlauf
						if(line.StartsWith("FARBVERLAUF:"))
						{
							// Integer values are parsed with int.Parse. A non-numeric value throws
							// and ends the read, while an empty value yields 0.
							set_BK_Farbverlauf = readIntFromConfigline(line, "FARBVERLAUF:");
						}

						if(line.StartsWith("ElColor_Fundamente:"))
						{
							ElColor_Fundamente = ReadFarbInfo(line, "ElColor_Fundamente:");
						}
								
								
						if(line.StartsWith("MASZTEXTFONT:"))
						{
							// An empty value keeps the current font instead of clearing it.
							string aktScr = separateString(line, "MASZTEXTFONT:");
							if (aktScr.Length > 0)
							{
								MaszTextFont = aktScr;
							}
						}

						if(line.StartsWith("MASZTEXTGR_GESAMT:"))
						{
							MTextGr_Gesamt = readDoubleFromConfigline(line, "MASZTEXTGR_GESAMT:");
						}

						if(line.StartsWith("MASZTEXTGR_DETAIL:"))
						{
							MTextGr_Detail = readDoubleFromConfigline(line, "MASZTEXTGR_DETAIL:");
						}

						if(line.StartsWith("MASZTEXTGR_ADDITION:"))
						{
							MTextGr_AddMasz = readDoubleFromConfigline(line, "MASZTEXTGR_ADDITION:");
						}

						// Uebersicht parameter

						if(line.StartsWith("SCHR_DARST_UEBS:"))
						{
							UebSchraubenDarstellung = readIntFromConfigline(line, "SCHR_DARST_UEBS:");
						}

						// WSZ Ansicht
						if(line.StartsWith("POSBEZCHN_ATTRIB:"))
						{
							iPosBezAnsicht_Att = readIntFromConfigline(line, "POSBEZCHN_ATTRIB:");
						}

						if(line.StartsWith("KPL_PRJ_MODE_ATTRIB:"))
						{
							iKplProjektion_Att = readIntFromConfigline(line, "KPL_PRJ_MODE_ATTRIB:");
						}

						if(line.StartsWith("POSTEXTGR_ANBAUTEILE:"))
						{
							MTextGr_PosAbtl = readDoubleFromConfigline(line, "POSTEXTGR_ANBAUTEILE:");
						}

						if(line.StartsWith("BemUeb_Globalfaktor:"))
						{
							BU_Globalfaktor = readDoubleFromConfigline(line, "BemUeb_Globalfaktor:");
						}
								
						if(line.StartsWith("BemUeb_InnenAbstand:"))
						{
							BU_InnenAbstand = readDoubleFromConfigline(line, "BemUeb_InnenAbstand:");
						}

						if(line.StartsWith("BemUeb_Ueberstand:"))
						{
							BU_Ueberstand = readDoubleFromConfigline(line, "BemUeb_Ueberstand:");
						}				
								
						if(line.StartsWith("BemUeb_Schraegstrich:"))
						{
							BU_Schraegstrich = readDoubleFromConfigline(line, "BemUeb_Schraegstrich:");
						}

						if(line.StartsWith("BemUeb_TextGroesse:"))
						{
							BU_TextGroesse = readDoubleFromConfigline(line, "BemUeb_TextGroesse:");
						}

						if(line.StartsWith("BemUeb_AbstandMaszL:"))
						{
							BU_AbstandMaszL = readDoubleFromConfigline(line, "BemUeb_AbstandMaszL:");
						}

						if(line.StartsWith("MO_VOUTEN_ELEMENT:"))
						{
							MO_Voutenelement = readIntFromConfigline(line, "MO_VOUTEN_ELEMENT:");
						}

						if(line.StartsWith("MO_VOUTEN_LAENGE_DEFAULT:"))
						{
							MO_default_VoutenLaenge = readDoubleFromConfigline(line, "MO_VOUTEN_LAENGE_DEFAULT:");
						}
					}
				}
				sr.Close();
				fs.Close();
			}
		}

		// write Configuration File
		private void writeConfigFile(Color bgCol, LayerList l, string fullQualifFileName)
		{
			// Writing first reads the existing file. On a first run FileMode.OpenOrCreate starts from
			// an empty file, so every key is appended below with its header.
			NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US",false).NumberFormat;
			// OpenOrCreate creates the file if it is missing. The stream is closed before the same
			// path is reopened with Create for writing below.
			FileStream fsi      = new FileStream(fullQualifFileName, FileMode.OpenOrCreate);
			StreamReader sri    = new StreamReader(fsi);
			ArrayList arrIn     = new ArrayList();
			ArrayList arrOut    = new ArrayList();

			string str;
			while(sri.Peek() != -1)
			{
				bool addLine = true;
				str = sri.ReadLine();

				// Keeps only lines that start with a letter, digit, '#' or ':'. Empty lines and
				// lines starting with whitespace or other characters are dropped from the
				// rewritten file.
				if(str.Length == 0 || (!char.IsLetterOrDigit(str[0]) && str[0] != '#' && str[0] != ':'))
					addLine = false;

				if(addLine)
					arrIn.Add(str);
			}

			sri.Close();
			fsi.Close();

			// The longest content and layer names set the column widths, so all LAYER lines line
			// up.
			int maxInhaltLength = 0, maxLayerLength = 0;

			foreach(LayerEinstellung i in l)
			{
				int inhaltLength = i.Inhalt.Length;
				if(inhaltLength > maxInhaltLength)
				{
					maxInhaltLength = inhaltLength;
				}

				int layerLength = i.Layer.Length;
				if(layerLength > maxLayerLength)
				{
					maxLayerLength = layerLength;
				}
			}

			ArrayList arrLayerInfo = new ArrayList();
			foreach(LayerEinstellung item in l)
			{
				// The content column is left-aligned three characters wider than the longest name.
				// For example, a longest name of 8 characters gives the format {0,-11}. The layer
				// column is left-aligned, and the numeric columns are right-aligned to widths 6
				// and 12.
				string line = String.Format("{0,-" + (maxInhaltLength+3).ToString() + "} {1,-" + maxLayerLength.ToString() + "} {2,6} {3,6} {4,6} {5,6} {6,6} {7,12}",
				                            item.Inhalt, item.Layer, item.AutoCADFarbe, item.AutoCADText, item.IsbCadStift, item.IsbCadText, item.IsbCadLayerNr, item.ScreenColor);
				arrLayerInfo.Add("LAYER:" + line);
			}

			// Each missing key is appended at the end with ':' header lines, which readConfigFile
			// skips as comments. The value written here is then replaced again by the loop below,
			// so that loop decides the final text.
			if(!isArrListMember(arrIn, "BGCOLOR_3D_WIN:"))
			{
				// Packs the colour as R*65536 + G*256 + B, the form intToColor and ReadFarbInfo
				// expect.
				int color = (BgColor_3D_Win.R << 16) | (BgColor_3D_Win.G << 8) | BgColor_3D_Win.B;
				string bgCol_3D = "BGCOLOR_3D_WIN:\t\t" + color.ToString();

				arrIn.Add(":");
				arrIn.Add(":Hintergrundfarbe 3D-Modeller");
				arrIn.Add(bgCol_3D);
			}

			if(!isArrListMember(arrIn, "BGCOLOR:"))
			{
				int color = (bgCol.R << 16) | (bgCol.G << 8) | bgCol.B;
				string bgCol_Neu = "BGCOLOR:\t\t" + color.ToString();

				arrIn.Add(":");
				arrIn.Add(":Hintergrundfarbe 2D-CAD-Fenster");
				arrIn.Add(bgCol_Neu);
			}

			if(!isArrListMember(arrIn, "FARBVERLAUF:"))
			{
				arrIn.Add(":");
				arrIn.Add(":optionaler Farbverlauf im Hintergrund des 3D-CAD-Fensters");
				arrIn.Add("FARBVERLAUF: \t\t" + set_BK_Farbverlauf.ToString(nfi));
			}

			if(!isArrListMember(arrIn, "ElColor_Fundamente:"))
			{
				int color = (ElColor_Fundamente.R << 16) | (ElColor_Fundamente.G << 8) | ElColor_Fundamente.B;
				string elColor = "ElColor_Fundamente:\t\t" + color.ToString();

				arrIn.Add(":");
				arrIn.Add(":Elementfarben");
				arrIn.Add(elColor);
			}

			if(!isArrListMember(arrIn, "SCHR_DARST_UEBS:"))
			{
				string schrDarstStr = "SCHR_DARST_UEBS:\t\t" + UebSchraubenDarstellung.ToString();

				arrIn.Add(":");
				arrIn.Add(":Schraubendarstellung in der Übersicht");
				arrIn.Add(": 2 - voll, 1 - symbolisch, 0 - nicht");
				arrIn.Add(schrDarstStr);
			}

			if(!isArrListMember(arrIn, "MASZTEXTFONT:"))
			{
				arrIn.Add(":");
				arrIn.Add("MASZTEXTFONT: \t\t" + MaszTextFont);
			}

			if(!isArrListMember(arrIn, "MASZTEXTGR_GESAMT:"))
				arrIn.Add("MASZTEXTGR_GESAMT: \t\t" + MTextGr_Gesamt.ToString(nfi));

			if(!isArrListMember(arrIn, "MASZTEXTGR_DETAIL:"))
				arrIn.Add("MASZTEXTGR_DETAIL: \t\t" + MTextGr_Detail.ToString(nfi));

			if(!isArrListMember(arrIn, "MASZTEXTGR_ADDITION:"))
				arrIn.Add("MASZTEXTGR_ADDITION: \t\t" + MTextGr_AddMasz.ToString(nfi));

			if(!isArrListMember(arrIn, "POSTEXTGR_ANBAUTEILE:"))
				arrIn.Add("POSTEXTGR_ANBAUTEILE: \t\t" + MTextGr_PosAbtl.ToString(nfi));

			if(!isArrListMember(arrIn, "POSBEZCHN_ATTRIB:"))
			{
				arrIn.Add(":");
				arrIn.Add(":Positionsbezeichnungsdarstellung in der WSZ");
				arrIn.Add(": 0 - lange Darstellung - 1 nur Positionsnummer");
				arrIn.Add("POSBEZCHN_ATTRIB: \t\t" + iPosBezAnsicht_Att.ToString(nfi));
			}

			if(!isArrListMember(arrIn, "KPL_PRJ_MODE_ATTRIB:"))
			{
				arrIn.Add(":");
				arrIn.Add(":Kopfplattenprojektionsdarstellung in der WSZ");
				arrIn.Add(": 0 - amerikanisch (von aussen) - 1 europäisch (von innen)");
				arrIn.Add("KPL_PRJ_MODE_ATTRIB: \t\t" + iKplProjektion_Att.ToString(nfi));
			}

			if(!isArrListMember(arrIn, "BemUeb_Globalfaktor:"))
			{
				arrIn.Add(":");

				arrIn.Add(":Bemaszung Uebersicht - Einstellungsparameter");
				arrIn.Add("BemUeb_Globalfaktor: \t\t" + BU_Globalfaktor.ToString(nfi));
			}			

			if(!isArrListMember(arrIn, "BemUeb_InnenAbstand:"))
				arrIn.Add("BemUeb_InnenAbstand: \t\t" + BU_InnenAbstand.ToString(nfi));

			if(!isArrListMember(arrIn, "BemUeb_Ueberstand:"))
				arrIn.Add("BemUeb_Ueberstand: \t\t" + BU_Ueberstand.ToString(nfi));			

			if(!isArrListMember(arrIn, "BemUeb_Schraegstrich:"))
				arrIn.Add("BemUeb_Schraegstrich: \t\t" + BU_Schraegstrich.ToString(nfi));

			if(!isArrListMember(arrIn, "BemUeb_TextGroesse:"))
				arrIn.Add("BemUeb_TextGroesse: \t\t" + BU_TextGroesse.ToString(nfi));

			if(!isArrListMember(arrIn, "BemUeb_AbstandMaszL:"))
				arrIn.Add("BemUeb_AbstandMaszL: \t\t" + BU_AbstandMaszL.ToString(nfi));

			if(!isArrListMember(arrIn, "MO_VOUTEN_ELEMENT:"))
			{
				arrIn.Add(":");
				arrIn.Add(":Optionen für Makros - Default-Werte");
				arrIn.Add("MO_VOUTEN_ELEMENT: \t\t" + MO_Voutenelement.ToString(nfi));
			}

			if(!isArrListMember(arrIn, "MO_VOUTEN_LAENGE_DEFAULT:"))
				arrIn.Add("MO_VOUTEN_LAENGE_DEFAULT: \t\t" + MO_default_VoutenLaenge.ToString(nfi));

			// count1 pairs the nth LAYER line in the file with the nth layer of the list, so each
			// existing LAYER line is replaced in order. A file with more LAYER lines than the list
			// has would run past arrLayerInfo.
			int count1 = 0;
			foreach(object o in arrIn)
			{
				string aL = (string)o;

				// Each known key line is replaced wholesale with the current value in a normalised
				// "KEY:\t\tvalue" form. Lines with unknown keys and comment lines are copied
				// unchanged.
				if(aL.StartsWith("LAYER:"))
				{
					aL.Remove(0);
					aL = (string)arrLayerInfo[count1];
					count1++;
				}

				// "BGCOLOR_3D_WIN:" does not start with "BGCOLOR:" because '_' follows "BGCOLOR",
				// so the two keys never capture each other's lines.
				if(aL.StartsWith("BGCOLOR:"))
				{
					int color = (bgCol.R << 16) | (bgCol.G << 8) | bgCol.B;
					string bgCol_Neu = "BGCOLOR:\t\t" + color.ToString();

					aL.Remove(0);
					aL = bgCol_Neu;
				}

				if(aL.StartsWith("BGCOLOR_3D_WIN:"))
				{
					int color = (BgColor_3D_Win.R << 16) | (BgColor_3D_Win.G << 8) | BgColor_3D_Win.B;
					string bgCol_3D = "BGCOLOR_3D_WIN:\t\t" + color.ToString();

					aL.Remove(0);
					aL = bgCol_3D;
				}

				if(aL.StartsWith("FARBVERLAUF:"))
				{
					string farbVerlauf_Neu = "FARBVERLAUF:\t\t" + set_BK_Farbverlauf.ToString();

					aL.Remove(0);
					aL = farbVerlauf_Neu;
				}

				if(aL.StartsWith("ElColor_Fundamente:"))
				{
					int color = (ElColor_Fundamente.R << 16) | (ElColor_Fundamente.G << 8) | ElColor_Fundamente.B;
					string elColor = "ElColor_Fundamente:\t\t" + color.ToString();

					aL.Remove(0);
					aL = elColor;
				}

				if(aL.StartsWith("MASZTEXTFONT:"))
				{
					aL.Remove(0);
					aL = "MASZTEXTFONT:\t\t" + MaszTextFont;
				}
						
				if(aL.StartsWith("MASZTEXTGR_GESAMT:"))
				{
					aL.Remove(0);
					aL = "MASZTEXTGR_GESAMT:\t\t" + MTextGr_Gesamt.ToString(nfi);
				}

				if(aL.StartsWith("MASZTEXTGR_DETAIL:"))
				{
					aL.Remove(0);
					aL = "MASZTEXTGR_DETAIL:\t\t" + MTextGr_Detail.ToString(nfi);
				}
						
				if(aL.StartsWith("MASZTEXTGR_ADDITION:"))
				{
					aL.Remove(0);
					aL = "MASZTEXTGR_ADDITION:\t\t" + MTextGr_AddMasz.ToString(nfi);
				}

				if(aL.StartsWith("POSTEXTGR_ANBAUTEILE:"))
				{
					aL.Remove(0);
					aL = "POSTEXTGR_ANBAUTEILE:\t\t" + MTextGr_PosAbtl.ToString(nfi);
				}

				if(aL.StartsWith("SCHR_DARST_UEBS:"))
				{
					aL.Remove(0);
					aL = "SCHR_DARST_UEBS:\t\t" + UebSchraubenDarstellung.ToString();
				}

				if(aL.StartsWith("POSBEZCHN_ATTRIB:"))
				{
					aL.Remove(0);
					aL = "POSBEZCHN_ATTRIB:\t\t" + iPosBezAnsicht_Att.ToString();
				}

				if(aL.StartsWith("KPL_PRJ_MODE_ATTRIB:"))
				{
					aL.Remove(0);
					aL = "KPL_PRJ_MODE_ATTRIB:\t\t" + iKplProjektion_Att.ToString();
				}

				if(aL.StartsWith("BemUeb_Globalfaktor:"))
				{
					aL.Remove(0);
					aL = "BemUeb_Globalfaktor:\t\t" + BU_Globalfaktor.ToString(nfi);
				}
						
				if(aL.StartsWith("BemUeb_InnenAbstand:"))
				{
					aL.Remove(0);
					aL = "BemUeb_InnenAbstand:\t\t" + BU_InnenAbstand.ToString(nfi);
				}
						
				if(aL.StartsWith("BemUeb_Ueberstand:"))
				{
					aL.Remove(0);
					aL = "BemUeb_Ueberstand:\t\t" + BU_Ueberstand.ToString(nfi);
				}

				if(aL.StartsWith("BemUeb_Schraegstrich:"))
				{
					aL.Remove(0);
					aL = "BemUeb_Schraegstrich:\t\t" + BU_Schraegstrich.ToString(nfi);
				}

				if(aL.StartsWith("BemUeb_TextGroesse:"))
				{
					aL.Remove(0);
					aL = "BemUeb_TextGroesse:\t\t" + BU_TextGroesse.ToString(nfi);
				}

				if(aL.StartsWith("BemUeb_AbstandMaszL:"))
				{
					aL.Remove(0);
					aL = "BemUeb_AbstandMaszL:\t\t" + BU_AbstandMaszL.ToString(nfi);
				}

				if(aL.StartsWith("MO_VOUTEN_ELEMENT:"))
				{
					aL.Remove(0);
					aL = "MO_VOUTEN_ELEMENT:\t\t" + MO_Voutenelement.ToString();
				}

				if(aL.StartsWith("MO_VOUTEN_LAENGE_DEFAULT:"))
				{
					aL.Remove(0);
					aL = "MO_VOUTEN_LAENGE_DEFAULT:\t\t" + MO_default_VoutenLaenge.ToString(nfi);
				}

				// Only non-empty lines reach the output; since the reader already dropped empty
				// lines, this keeps every remaining line.
				if(aL.Length > 0)
					arrOut.Add(aL);
			}

			// Create truncates the file, so the whole file is rebuilt from arrOut.
			FileStream fso              = new FileStream(fullQualifFileName, FileMode.Create);
			StreamWriter sw             = new StreamWriter(fso);

			foreach(string o in arrOut)
				sw.WriteLine(o);

			sw.Close();
			fso.Close();

		}

		/// <summary>
		/// Writes an AutoLISP function _run_config_ that sets global variables from the current
		/// text settings. It uses en-US format so that doubles such as 3.5 keep a decimal point
		/// that Lisp can read. The file is overwritten on each save.
		/// </summary>
		private void writeLispConfigFileForWSZ()
		{
			NumberFormatInfo nfi        = new System.Globalization.CultureInfo("en-US",false).NumberFormat;
			FileStream fso              = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+ @"\CASta-C\config\bemaszungs_config.lsp", FileMode.Create);
			StreamWriter sw             = new StreamWriter(fso);

			sw.WriteLine("; Config-Datei Virtual Steel - ab Version 2.00");
			sw.WriteLine("(defun _run_config_ ()");
			// sg25 receives the detail text height and sg35 the overall height. The Lisp variable
			// names carry no link to the current values.
			sw.WriteLine("    (setq sg25 " + MTextGr_Detail.ToString(nfi) + ")");
			sw.WriteLine("    (setq sg35 " + MTextGr_Gesamt.ToString(nfi) + ")");
			sw.WriteLine("    (setq sgNC_Add " + MTextGr_AddMasz.ToString(nfi) + ")");
			sw.WriteLine("    (setq sgPosAbtl " + MTextGr_PosAbtl.ToString(nfi) + ")");
			sw.WriteLine("    (setq PosnrMode " + iPosBezAnsicht_Att.ToString() + ")");
			sw.WriteLine("    (setq KplProjMode " + iKplProjektion_Att.ToString() + ")");
			sw.WriteLine(")");

			sw.Close();
			fso.Close();
		}

		/// <summary>
		/// Writes an AutoLISP function _set_makro_defaults_ that sets the haunch macro defaults.
		/// FirstPunktSymmetrie is always written as 0.
		/// </summary>
		private void writeDefaultOptionsForMakros()
		{
			NumberFormatInfo nfi        = new System.Globalization.CultureInfo("en-US",false).NumberFormat;
			FileStream fso              = new FileStream(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData)+ @"\CASta-C\config\makro_defaults.lsp", FileMode.Create);
			StreamWriter sw             = new StreamWriter(fso);

			sw.WriteLine("; Config-Datei Virtual Steel - ab Version 6.00");
			sw.WriteLine("(defun _set_makro_defaults_ ()");
			sw.WriteLine("    (setq _Voute_Aus_Profil " + MO_Voutenelement.ToString(nfi) + ")");
			sw.WriteLine("    (setq _Vouten_Default_Laenge " + MO_default_VoutenLaenge.ToString(nfi) + ")");
			sw.WriteLine("    (setq FirstPunktSymmetrie  0)");
			sw.WriteLine(")");

			sw.Close();
			fso.Close();
		}
			
		private void ReadPlateColors(string fullQualifFileName) 
		{
			NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US",false).NumberFormat;

			// A missing file sets all six plate colours to RGB 240,240,0 and leaves the file
			// uncreated until writePlateColors runs.
			if(File.Exists(fullQualifFileName))
			{
				FileStream fs = new FileStream(fullQualifFileName, FileMode.Open);
			
				if(fs != null)
				{
					StreamReader sr  = new StreamReader(fs);
					string line      = null;

					while(sr.Peek() != -1)
					{
						line = sr.ReadLine();
				
						if(!line.StartsWith("#") && !line.StartsWith(":"))
						{
							// Each line is tested against every prefix, and the matching prefix is
							// cut off before parsing. A prefix that appears more than once lets
							// the last matching line win.
							for (int i=0; i<Identifier.Length; i++)
							{
								if(line.StartsWith(Identifier[i]))
								{
									int stringLength = Identifier[i].Length;

									if (i == 0) ElColor_PlatesGeneral = StringReadPlateColor(line.Remove(0,stringLength));
									if (i == 1) ElColor_Stiffeners    = StringReadPlateColor(line.Remove(0,stringLength));
									if (i == 2) ElColor_HeadPlates    = StringReadPlateColor(line.Remove(0,stringLength));
									if (i == 3) ElColor_FinPlates     = StringReadPlateColor(line.Remove(0,stringLength));
									if (i == 4) ElColor_GussetPlates  = StringReadPlateColor(line.Remove(0,stringLength));
									if (i == 5) ElColor_RadFinPlates  = StringReadPlateColor(line.Remove(0,stringLength));
								}
							}


						}
					}	
					sr.Close();
					fs.Close();
				}
			}
			else
			{
				ElColor_PlatesGeneral = Color.FromArgb(255,240,240,0);
				ElColor_Stiffeners    = Color.FromArgb(255,240,240,0);
				ElColor_HeadPlates    = Color.FromArgb(255,240,240,0);
				ElColor_FinPlates     = Color.FromArgb(255,240,240,0);
				ElColor_GussetPlates  = Color.FromArgb(255,240,240,0);
				ElColor_RadFinPlates  = Color.FromArgb(255,240,240,0);
			}
		}

		/// <summary>
		/// Expects "rgb R G B" after the prefix. Trim removes the leading tabs that
		/// writePlateColors emits, and the tag in the first token is not checked.
		/// </summary>
		private Color StringReadPlateColor(string strColInfo)
		{
			char[] delimiters = new char[] { ' ', '\t'};
			Color aktColor = new Color();

			string srcString = strColInfo.Trim().Replace("\t", " ");
			// Separators that are still doubled inside the text produce empty tokens. The count
			// then differs from four and the default empty Color is returned.
			string[] splitsubStrings = srcString.Split(delimiters);

			if (splitsubStrings.Length == 4)
			{
				int R, G, B;
				// A token that is not an integer leaves that channel at 0. A value outside 0..255
				// makes Color.FromArgb throw.
				int.TryParse(splitsubStrings[1],out R);
				int.TryParse(splitsubStrings[2],out G);
				int.TryParse(splitsubStrings[3],out B);

				aktColor = Color.FromArgb(255, R, G, B);
			}
			return aktColor;
		}

		/// <summary>
		/// Unpacks a 24-bit RGB integer into an opaque colour, ignoring the bits above bit 23. For
		/// example, 16744448 gives R=255, G=128, B=0.
		/// </summary>
		public Color intToColor(int rgb)
		{
			int r = (rgb >> 16) & 0xFF;
			int g = (rgb >> 8) & 0xFF;
			int b = rgb & 0xFF;
			return Color.FromArgb(r, g, b);
		}

		/// <summary>
		/// The inverse of intToColor. It drops alpha, so only R, G and B survive a round trip.
		/// </summary>
		public int ColorToInt(Color color)
		{
			return (((color.R << 16)|(color.G << 8))|color.B);
		}

		/// <summary>
		/// This saves in a fixed order: settings file, Lisp text settings, macro defaults, plate
		/// colours. An exception in an earlier step stops the later ones, and every step passes its
		/// errors on to the caller.
		/// </summary>
		public void saveLayerList()
		{
			writeConfigFile(bgColor, layerList, configFilePath);
			writeLispConfigFileForWSZ();
			writeDefaultOptionsForMakros();
			writePlateColors();
		}

		/// <summary>
		/// Replaces every layer's screen colour with the colour that aci assigns to its AutoCAD
		/// colour index. The packed integer is stored as a string in ScreenColor, which is where
		/// the ScreenColors getter reads it back.
		/// </summary>
		public void uebernehmeAcadFarben()
		{
			screenColors.Clear();

			foreach(LayerEinstellung le in layerList)
			{
				// AutoCADFarbe must be a numeric string; Convert.ToInt32 throws otherwise.
				Color c = aci.getColor(Convert.ToInt32(le.AutoCADFarbe));
				screenColors.Add(c);
				le.ScreenColor = Convert.ToString(ColorToInt(c));
			}
		}

		/// <summary>
		/// Write errors are written to the console and passed on, so the caller learns that the
		/// save failed.
		/// </summary>
		public void writePlateColors()
		{
			try
			{
				FileStream fs = new FileStream(PlatesColorFilePath, FileMode.Create);

				if(fs != null)
				{
					StreamWriter sw     = new StreamWriter(fs);
					ArrayList arrOut    = new ArrayList();

					// The lines are written in Identifier order as "<prefix>\t\trgb R G B", the
					// layout StringReadPlateColor parses back.
					for (int i=0; i<Identifier.Length; i++)
					{
						Color aktColor = ElColor_PlatesGeneral;

						if (i == 0) aktColor = ElColor_PlatesGeneral;
						if (i == 1) aktColor = ElColor_Stiffeners;
						if (i == 2) aktColor = ElColor_HeadPlates;
						if (i == 3) aktColor = elColor_FinPlates;
						if (i == 4) aktColor = ElColor_GussetPlates;
						if (i == 5) aktColor = ElColor_RadFinPlates;

						arrOut.Add(Identifier[i] + "\t\trgb " + aktColor.R.ToString() + " " + aktColor.G.ToString() + " " + aktColor.B.ToString());
					}

					foreach(string o in arrOut)
						sw.WriteLine(o);

					sw.Close();
				}
				fs.Close();
			}
			catch(Exception e)
			{
				Console.WriteLine(e.Message);
				throw;
			}
		}

		private Color ReadFarbInfo(string line, string FarbKey)
		{
			// Takes the last non-empty token after the key. A key with no value falls back to "0",
			// which gives black.
			line = line.Remove(0, FarbKey.Length);
			char[]   delimiters = new char[] { ' ', '\t'};
			string[] substrings = line.Split(delimiters);
			string   farbWert   = "0";

			foreach(string s in substrings)
				if (!s.Equals(""))
					farbWert = s;

			int color = Convert.ToInt32(farbWert);
			return intToColor(color);
		}

		/// <summary>
		/// Returns the first non-empty token after the key, or an empty string when the key stands
		/// alone.
		/// </summary>
		private string separateString(string line, string KeyWord)
		{
			line = line.Remove(0, KeyWord.Length);
			char[]   delimiters = new char[] { ' ', '\t'};

			foreach(string s in line.Split(delimiters))
				if (!s.Equals(""))
					return s;

			return "";
		}

		/// <summary>
		/// The value is parsed with en-US rules, so "2.5" reads as two and a half in any system
		/// culture. A missing value yields 0.0, and malformed text throws FormatException.
		/// </summary>
		private double readDoubleFromConfigline(string line, string KeyWord)
		{
			NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US",false).NumberFormat;
			string wert = separateString(line, KeyWord);

			if (wert.Length > 0)
				return double.Parse(wert, nfi);

			return 0.0;
		}

		private int readIntFromConfigline(string line, string KeyWord)
		{
			NumberFormatInfo nfi = new System.Globalization.CultureInfo("en-US",false).NumberFormat;
			string wert = separateString(line, KeyWord);

			if (wert.Length > 0)
				return int.Parse(wert, nfi);

			return 0;
		}

		/// <summary>
		/// Matches by prefix, so a comment line never counts as a key, because comment lines start
		/// with '#' or ':'.
		/// </summary>
		private bool isArrListMember(ArrayList arrLines, string Keyword)
		{
			foreach(object o in arrLines)
				if (((string)o).StartsWith(Keyword))
					return true;

			return false;
		}


		public LayerList LayerList
		{
			get
			{
				// Returns the live list, so changes made by callers are what saveLayerList writes.
				return this.layerList;
			}
		}

		/// <summary>
		/// Each access refills the list with the names of the current layers, in list order.
		/// </summary>
		public ArrayList LayerNamen
		{
			get
			{
				layerNamen.Clear();
				foreach(LayerEinstellung le in this.LayerList)
				{
					layerNamen.Add(le.Layer);
				}

				return this.layerNamen;
			}
		}

		public IsbCadStifte IsbCadStifte
		{
			get
			{
				return this.isbcadStifte;
			}
		}

		public ACadColorIndex ACI
		{
			get
			{
				return this.aci;
			}
		}

		/// <summary>
		/// Each access refills the list with the colours of the current layers, in list order.
		/// ScreenColor must be a numeric string.
		/// </summary>
		public System.Collections.ArrayList ScreenColors
		{
			get
			{
				screenColors.Clear();
				foreach(LayerEinstellung item in this.LayerList)
				{
					// ScreenColor holds a packed RGB integer. The string "255" gives pure blue.
					Color c = intToColor(Convert.ToInt32(item.ScreenColor));
					screenColors.Add(c);
				}

				return this.screenColors;
			}
		}

		public Color BgColor
		{
			get
			{
				return this.bgColor;
			}
			set
			{
				this.bgColor = value;
			}
		}

		public Color BgColor_3D_Win
		{
			get
			{
				return this.bgColor_3D_Win;
			}
			set
			{
				this.bgColor_3D_Win = value;
			}
		}

		public Color ElColor_Fundamente
		{
			get
			{
				return this.elColor_Fundamente;
			}
			set
			{
				this.elColor_Fundamente = value;
			}
		}
		public Color ElColor_PlatesGeneral
		{
			get
			{
				return this.elColor_PlatesGeneral;
			}
			set
			{
				this.elColor_PlatesGeneral = value;
			}
		}
		public Color ElColor_HeadPlates
		{
			get
			{
				return this.elColor_HeadPlates;
			}
			set
			{
				this.elColor_HeadPlates = value;
			}
		}
		public Color ElColor_Stiffeners
		{
			get
			{
				return this.elColor_Stiffeners;
			}
			set
			{
				this.elColor_Stiffeners = value;
			}
		}
		public Color ElColor_FinPlates
		{
			get
			{
				return this.elColor_FinPlates;
			}
			set
			{
				this.elColor_FinPlates = value;
			}
		}
		public Color ElColor_GussetPlates
		{
			get
			{
				return this.elColor_GussetPlates;
			}
			set
			{
				this.elColor_GussetPlates = value;
			}
		}
		public Color ElColor_RadFinPlates
		{
			get
			{
				return this.elColor_RadFinPlates;
			}
			set
			{
				this.elColor_RadFinPlates = value;
			}
		}

		/// <summary>
		/// Get-Set Text GRÖSSE !! IM Makromenue [Orientierung LANDSCAPE !!!] (notwendig \W)
		/// </summary>
		public double mTextGr_Gesamt
		{
			get
			{
				// Read by writeConfigFile under MASZTEXTGR_GESAMT and by the Lisp writer as sg35.
				return this.MTextGr_Gesamt;
			}
			set
			{
				this.MTextGr_Gesamt = value;
			}
		}

		/// <summary>
		/// Get-Set Text GRÖSSE !! IM Makromenue [Orientierung LANDSCAPE !!!] (notwendig \W)
		/// </summary>
		public double mTextGr_Detail
		{
			get
			{
				return this.MTextGr_Detail;
			}
			set
			{
				this.MTextGr_Detail = value;
			}
		}

		/// <summary>
		/// Get-Set Text GRÖSSE !! IM Makromenue [Orientierung LANDSCAPE !!!] (notwendig \W)
		/// Für additive Masse wie PolyVorgabenMasse - Noch keine Höhen- Korrektur hinterlegt
		/// </summary>
		public double mTextGr_AddMasz
		{
			get
			{
				return this.MTextGr_AddMasz;
			}
			set
			{
				this.MTextGr_AddMasz = value;
			}
		}

		/// <summary>
		/// Get-Set Schriftart der Masztexte
		/// </summary>
		public string maszTextFont
		{
			get
			{
				// Written back verbatim, but readConfigFile restores only its first word.
				return this.MaszTextFont;
			}
			set
			{
				this.MaszTextFont = value;
			}
		}

		/// <summary>
		/// Get-Set Text GRÖSSE !! IM Makromenue [Orientierung LANDSCAPE !!!] (notwendig \W)
		/// </summary>
		public double mTextGr_PosAbtl
		{
			get
			{
				return this.MTextGr_PosAbtl;
			}
			set
			{
				this.MTextGr_PosAbtl = value;
			}
		}


		/// <summary>
		/// Get-Set Schraubendarstellung in Übersicht 
		/// 2 - vollst., 1 - symbolisch, 0 nicht
		/// </summary>
		public int uebSchraubenDarstellung
		{
			get
			{
				// Saved under SCHR_DARST_UEBS.
				return this.UebSchraubenDarstellung;
			}
			set
			{
				this.UebSchraubenDarstellung = value;
			}
		}

		/// <summary>
		/// PosBezeichnungsdarstellung in WSZ-Projektion
		/// 0 - lang 1 - kurz
		/// </summary>
		public int iPosBezAnsicht_Att
		{
			get
			{
				// Saved under POSBEZCHN_ATTRIB and written as PosnrMode into the Lisp file.
				return this.PosBezAnsicht_Att;
			}
			set
			{
				this.PosBezAnsicht_Att = value;
			}
		}

		/// <summary>
		/// Kopfplatten-Darstellung in WSZ-Projektion
		/// 0 - von aussen  1 - von innen 
		/// </summary>
		public int iKplProjektion_Att
		{
			get
			{
				// Saved under KPL_PRJ_MODE_ATTRIB and written as KplProjMode into the Lisp file.
				return this.kplProjektion_Att;
			}
			set
			{
				this.kplProjektion_Att = value;
			}
		}

		#region Get-Set Bemaszung Uebersicht

		/// <summary>
		/// Get-Set Globalfaktor Bemaszung Uebersicht
		/// </summary>
		public double BU_Globalfaktor
		{
			get
			{
				// Saved under BemUeb_Globalfaktor; the field starts at 1.0 when the file lacks the
				// key.
				return this.BemUeb_Globalfaktor;
			}
			set
			{
				this.BemUeb_Globalfaktor = value;
			}
		}

		/// <summary>
		/// Get-Set Innenabstand Verschlaufung Bemaszung Uebersicht
		/// </summary>
		public double BU_InnenAbstand
		{
			get
			{
				return this.BemUeb_InnenAbstand;
			}
			set
			{
				this.BemUeb_InnenAbstand = value;
			}
		}

		/// <summary>
		/// Get-Set Ueberstandslaenge Ueber Verschlaufung 
		/// </summary>
		public double BU_Ueberstand
		{
			get
			{
				return this.BemUeb_Ueberstand;
			}
			set
			{
				this.BemUeb_Ueberstand = value;
			}
		}

		/// <summary>
		/// Get-Set Laenge Schraegstrich bzw. Bogenabstand 
		/// </summary>
		public double BU_Schraegstrich
		{
			get
			{
				return this.BemUeb_Schraegstrich;
			}
			set
			{
				this.BemUeb_Schraegstrich = value;
			}
		}

		/// <summary>
		/// Get-Set Textgroesse Bemaszung Uebersicht
		/// </summary>
		public double BU_TextGroesse
		{
			get
			{
				return this.BemUeb_TextGroesse;
			}
			set
			{
				this.BemUeb_TextGroesse = value;
			}
		}

		/// <summary>
		/// Get-Set Abstand Masszahlen-Profil
		/// </summary>
		public double BU_AbstandMaszL
		{
			get
			{
				return this.BemUeb_AbstandMaszL;
			}
			set
			{
				this.BemUeb_AbstandMaszL = value;
			}
		}
		#endregion Get-Set Bemaszung Uebersicht

		#region Optionen für Makros - Vouten usw

		/// <summary>
		/// Get-Set Höhenänderung ausgehend vom Trägerfuss 
		/// </summary>
		public double MO_default_VoutenLaenge
		{
			get
			{
				// Saved under MO_VOUTEN_LAENGE_DEFAULT and written as _Vouten_Default_Laenge into
				// makro_defaults.lsp.
				return this.MO_VoutenLaenge;
			}
			set
			{
				this.MO_VoutenLaenge = value;
			}
		}

		/// <summary>
		/// Get-Set Voutenelementauswahl
		/// 0 - Flachqu. 1... 
		/// </summary>
		public int MO_Voutenelement
		{
			get
			{
				// Saved under MO_VOUTEN_ELEMENT and written as _Voute_Aus_Profil into
				// makro_defaults.lsp.
				return this.MO_opt_Voutenelement;
			}
			set
			{
				this.MO_opt_Voutenelement = value;
			}
		}
		#endregion Optionen für Makros - Vouten usw

		/// <summary>
		/// Get-Set Farbverlauf 2Cad-RenderWindow 
		/// </summary>
		public int set_BK_Farbverlauf
		{
			get
			{
				// Saved under FARBVERLAUF; the field starts at 1 when the file lacks the key.
				return this.BK_Farbverlauf;
			}
			set
			{
				this.BK_Farbverlauf = value;
			}
		}

	}
}

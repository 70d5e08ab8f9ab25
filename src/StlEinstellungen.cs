/*
 * Loads and saves the sort order of profile groups used for STL output, kept in a text file under
 * the user's application data folder. Each line of that file falls into one of three lists by its
 * first character. The lists are read once, when the parameterless constructor runs.
 * writeConfigFile later writes all three lists back.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Collections;


namespace Ellelor.Stahl3D.EinstellungenDLG
{
	internal class StlEinstellungen
	{
		/// <summary>
		/// Profile groups read from lines that began with ':', stored without that colon.
		/// </summary>
		private ArrayList ProfilgruppenListe;
		private ArrayList ProfilgruppenListe_Verwendet;
		/// <summary>
		/// Lines beginning with '#', kept only so that writeConfigFile can write them back.
		/// </summary>
		private ArrayList lstComments;
		/// <summary>
		/// Read cursor for getNextProfil; it only moves forward and nothing resets it.
		/// </summary>
		private int naechstesProfil = 0;

		public StlEinstellungen()
		{
            ProfilgruppenListe = new ArrayList();
            ProfilgruppenListe_Verwendet= new ArrayList();
            lstComments = new ArrayList();
			try
			{
				readConfigFile(configFilePath);
			}
			catch(Exception ex)
			{
				// A missing or unreadable file is only reported in a message box, leaving the
				// lists empty or partly filled.
				MessageBox.Show(ex.Message);
			}
		}

		public StlEinstellungen(string configName)
		{
            ProfilgruppenListe = new ArrayList();
            ProfilgruppenListe_Verwendet= new ArrayList();
            lstComments = new ArrayList();
			// This overload reads no file at all, so all three lists stay empty.
			MessageBox.Show(configName);
		}

		~StlEinstellungen()
		{
			if (ProfilgruppenListe != null)
				ProfilgruppenListe.Clear();
			if (ProfilgruppenListe_Verwendet != null)
				ProfilgruppenListe_Verwendet.Clear();
		}

		/// <summary>
		/// Parsing example: "#note" goes to lstComments, ":IPE" adds "IPE" to ProfilgruppenListe,
		/// and "HEA" or an empty line goes to ProfilgruppenListe_Verwendet.
		/// </summary>
		private void readConfigFile(string fullQualifFileName)
		{
			StreamReader reader=new StreamReader(new FileStream(fullQualifFileName,FileMode.Open));
			string line=null;
			while(reader.Peek()!=-1)
			{
				line=reader.ReadLine();
				if(line.StartsWith("#"))
				{
                    lstComments.Add(line);
				}
                else if(line.StartsWith(":"))
                {
                    line = line.Remove(0, 1);
                    ProfilgruppenListe.Add(line);
                }
                else
                {
                    ProfilgruppenListe_Verwendet.Add(line);
                }
			}
			reader.Close();
		}

		public ArrayList Profilgruppen
		{
			get
			{
				return ProfilgruppenListe;
			}
			// The empty setter discards any assigned list, so callers can only change the returned
			// list itself.
			set{}
		}

		private string configFilePath
		{
			get
			{
                // Fixed location under the roaming application data folder, shared by reading and
                // writing.
                return System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData)+ "\\CASta-C\\config\\stlProfilSortierung.cfg"; 
			}
			set
			{}
		}

        /// <summary>
        /// Each call returns the next profile group in file order, and null once all were returned.
        /// </summary>
        public string getNextProfil()
        {
            if (naechstesProfil < ProfilgruppenListe.Count)
                return (string)this.ProfilgruppenListe[naechstesProfil++];
            return null;
        }

        public ArrayList ProfilgruppenVerwendet
        {
            get
            {
                return ProfilgruppenListe_Verwendet;
            }
            set{}
        }
        public void resetListen()
        {
            // Clears only the used list; the profile groups and comments are kept for the next
            // write.
            this.ProfilgruppenListe_Verwendet.Clear();
        }

        public void addSortierung(string Profilreihe)
        {
            ProfilgruppenListe_Verwendet.Add(Profilreihe);
        }

        public void writeConfigFile()
        {
            // FileMode.Create overwrites the file. Comments always come first, so their original
            // positions between other lines are lost.
            StreamWriter writer = new StreamWriter(new FileStream(this.configFilePath, FileMode.Create));
            foreach (string kommentar in lstComments)
            {
                writer.WriteLine(kommentar);
            }
            foreach (string spbezeichner in ProfilgruppenListe)
            {
                // The colon is put back so that readConfigFile sorts these lines into
                // ProfilgruppenListe again.
                writer.WriteLine(":" + spbezeichner);
            }
            foreach (string Profilsortierung in ProfilgruppenListe_Verwendet)
            {
                writer.WriteLine(Profilsortierung);
            }
            writer.Close();
        }
	}
}

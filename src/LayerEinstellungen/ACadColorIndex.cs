using System.Drawing;

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
	/// <summary>
	/// The 255 AutoCAD colour index (ACI) colours, numbered 1 to 255.
	/// </summary>
	public class ACadColorIndex : NumberedColorTable
	{
		public ACadColorIndex() : base(AciFarben(), 1)
		{
		}

		/// <summary>
		/// 1 to 9 are the standard colours, 250 to 255 greys. 10 to 249 are 24 hues 15 degrees
		/// apart, starting at red, with ten shades each: an even last digit is the fully saturated
		/// hue at value 255, 204, 153, 127 or 76, the odd digit after it the same shade halfway to
		/// its value in every channel.
		/// </summary>
		private static Color[] AciFarben()
		{
			Color[] farben = new Color[255];
			Color[] standard = { Color.FromArgb(255,0,0), Color.FromArgb(255,255,0), Color.FromArgb(0,255,0),
			                     Color.FromArgb(0,255,255), Color.FromArgb(0,0,255), Color.FromArgb(255,0,255),
			                     Color.FromArgb(255,255,255), Color.FromArgb(128,128,128), Color.FromArgb(192,192,192) };
			standard.CopyTo(farben, 0);

			int[] helligkeit = { 255, 204, 153, 127, 76 };
			for (int nr=10; nr<250; nr++)
			{
				int v      = helligkeit[(nr % 10) / 2];
				int winkel = (nr / 10 - 1) * 15;
				int auf    = v * (winkel % 60) / 60;
				int ab     = v * (60 - winkel % 60) / 60;
				int[][] sektoren = { new int[] {v, auf, 0}, new int[] {ab, v, 0}, new int[] {0, v, auf},
				                     new int[] {0, ab, v}, new int[] {auf, 0, v}, new int[] {v, 0, ab} };
				int[] rgb = sektoren[winkel / 60];

				if (nr % 2 == 1)
					for (int i=0; i<3; i++)
						rgb[i] = (rgb[i] + v) / 2;

				farben[nr-1] = Color.FromArgb(rgb[0], rgb[1], rgb[2]);
			}

			int[] grau = { 51, 80, 105, 130, 190, 255 };
			for (int i=0; i<grau.Length; i++)
				farben[249+i] = Color.FromArgb(grau[i], grau[i], grau[i]);

			return farben;
		}
	}
}

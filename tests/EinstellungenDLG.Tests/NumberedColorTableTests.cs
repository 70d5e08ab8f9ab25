/*
 * Checks that a NumberedColorTable maps numbers to colours, with numbering either consecutive from
 * a start or taken from a list. It also checks sample entries of the ACI palette and that it
 * covers exactly the numbers 1 to 255.
 */
using System.Drawing;
using System.Linq;
using Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen;
using Xunit;

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	public class NumberedColorTableTests
	{
		[Fact]
		public void NummeriertFarbenFortlaufendOderNachListe()
		{
			Color[] farben = { Color.Red, Color.Blue };
			NumberedColorTable fortlaufend = new NumberedColorTable(farben, 5);
			// The list gives Red the number 3 and Blue the number 9; a number missing from the
			// table yields Color.Empty.
			NumberedColorTable nachListe = new NumberedColorTable(farben, new[] { 3, 9 });

			Assert.Equal(Color.Blue, fortlaufend.getColor(6));
			Assert.Equal(new[] { "5", "6" }, fortlaufend.Numbers.OrderBy(n => n));
			Assert.Equal(Color.Blue, nachListe.getColor(9));
			Assert.Equal(Color.Empty, nachListe.getColor(4));
		}

		[Fact]
		public void AciFarbenFolgenDerPalette()
		{
			ACadColorIndex aci = new ACadColorIndex();
			// Number 21 is odd, so the shade of 20, (255,63,0), moves halfway to 255 in every
			// channel: (255,159,127). Number 249 has value 76 at 345 degrees, giving (76,0,19),
			// and halving toward 76 gives (76,38,47).
			int[][] proben =
			{
				new[] { 1, 255, 0, 0 }, new[] { 8, 128, 128, 128 }, new[] { 20, 255, 63, 0 }, new[] { 21, 255, 159, 127 },
				new[] { 25, 153, 95, 76 }, new[] { 45, 153, 133, 76 }, new[] { 60, 191, 255, 0 }, new[] { 150, 0, 127, 255 },
				new[] { 249, 76, 38, 47 }, new[] { 250, 51, 51, 51 }, new[] { 255, 255, 255, 255 }
			};

			foreach (int[] p in proben)
				Assert.Equal(Color.FromArgb(p[1], p[2], p[3]), aci.getColor(p[0]));
			// Numbers are strings, so they are sorted as integers before comparing.
			Assert.Equal(Enumerable.Range(1, 255).Select(n => n.ToString()), aci.Numbers.OrderBy(n => int.Parse(n)));
		}
	}
}

/*
 * Keeps colors in a Hashtable keyed by integer numbers. One constructor gives consecutive numbers
 * from a start value, and another takes the numbers from a parallel array. getColor and Numbers
 * read the same table that the ColorTable property exposes and replaces.
 */
using System;
using System.Drawing;
using System.Collections;

namespace Ellelor.Stahl3D.EinstellungenDLG.LayerEinstellungen
{
	/// <summary>
	/// Summary description for NumberedColorTable.
	/// </summary>
	public class NumberedColorTable
	{
		protected Hashtable colorTable = new Hashtable();

		public NumberedColorTable()
		{			
		}

		public NumberedColorTable(Color[] colors, int startNr)
		{
			int number = startNr;
			foreach(Color col in colors)
			{
				// With startNr 3 and three colors the keys are 3, 4 and 5. Adding a key that is
				// already present throws an ArgumentException.
				colorTable.Add(number, col);
				number++;
			}
		}

		public NumberedColorTable(Color[] colors, int[] numbers)
		{
			int index = 0;
			foreach(Color col in colors)
			{
				// numbers must have at least as many entries as colors, or this throws an
				// IndexOutOfRangeException. Any extra numbers are ignored.
				colorTable.Add(numbers[index], col);
				index++;
			}
		}

		/// <summary>
		/// Scans every entry and compares the boxed key with index. An absent number yields the
		/// default Color.
		/// </summary>
		public Color getColor(int index)
		{
			Color color = new Color();
			foreach(DictionaryEntry e in colorTable)
			{
				if(e.Key.Equals(index))
				{
					color = (Color)e.Value;
				}
			}
			return color;
		}

	#region properties
		public Hashtable ColorTable 
		{
			get { return this.colorTable; }
			set { colorTable = value; }
		}

		public String[] Numbers
		{
			get 
			{				
				// Filling from the end lists the keys in the reverse of the Hashtable's own
				// enumeration order, which is not sorted.
				int index = this.ColorTable.Count;
				String[] numbers = new String[index];
				foreach(Object o in this.ColorTable.Keys)
				{
					index--;
					numbers[index] = o.ToString();
				}
				return numbers;
			}

		}
		#endregion
	}

}

using System;
using System.IO;
using Xunit;

// Every test points the application data folder at a folder of its own, so they run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	/// <summary>
	/// Points the application data folder (under Mono: XDG_CONFIG_HOME) at a new temporary folder
	/// for the length of one test, with its CASta-C\config folder already there.
	/// </summary>
	public abstract class AppDataTest : IDisposable
	{
		private readonly string vorher = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
		private readonly string appData = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
		protected readonly string ConfigOrdner;

		protected AppDataTest()
		{
			ConfigOrdner = Path.Combine(appData, "CASta-C", "config");
			Directory.CreateDirectory(ConfigOrdner);
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", appData);
		}

		/// <summary>
		/// Writes the lines into a file of the config folder and returns its path.
		/// </summary>
		protected string Datei(string name, params string[] zeilen)
		{
			string pfad = Path.Combine(ConfigOrdner, name);
			File.WriteAllLines(pfad, zeilen);
			return pfad;
		}

		protected string[] Zeilen(string name)
		{
			return File.ReadAllLines(Path.Combine(ConfigOrdner, name));
		}

		public void Dispose()
		{
			Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", vorher);
			Directory.Delete(appData, true);
		}
	}
}

/*
 * Checks that CInstWrapper reports the installation folders from the CINST_USERPATH,
 * CINST_CONFIGPATH and CINST_DATAPATH environment variables and returns an empty string for an
 * unset one. Dispose clears all three so that no other test sees them.
 */
using System;
using Allgemein;
using Xunit;

namespace Ellelor.Stahl3D.EinstellungenDLG.Tests
{
	public class CInstWrapperTests : IDisposable
	{
		private static readonly string[] Variablen = { "CINST_USERPATH", "CINST_CONFIGPATH", "CINST_DATAPATH" };

		[Fact]
		public void LiefertDieOrdnerDerInstallation()
		{
			Environment.SetEnvironmentVariable("CINST_USERPATH", "/home/stahl/user");
			Environment.SetEnvironmentVariable("CINST_CONFIGPATH", "/opt/stahl/config");
			Environment.SetEnvironmentVariable("CINST_DATAPATH", "/opt/stahl/data");

			// Setting the process id returns 1 here.
			Assert.Equal(1, CInstWrapper.SetProcessID(4711));
			Assert.Equal("/home/stahl/user", CInstWrapper.getUserPath());
			Assert.Equal("/opt/stahl/config", CInstWrapper.getIsbcadConfigPath());
			Assert.Equal("/opt/stahl/data", CInstWrapper.getDataPath());

			Environment.SetEnvironmentVariable("CINST_DATAPATH", null);
			Assert.Equal("", CInstWrapper.getDataPath());
		}

		public void Dispose()
		{
			foreach (string v in Variablen)
				Environment.SetEnvironmentVariable(v, null);
		}
	}
}

/*
 * Gathers the agent's application-data folder and one settings file, both located through a
 * local-machine registry key, into a temporary staging folder. It then hands that folder to
 * AMUtil.MakeCab and moves the resulting archive to the user's desktop. Every failure prints the
 * same error message.
 */
using System;
using System.IO;

using jp.co.teldanex.AriesManager.AriesUtil;

namespace CollectAgentInfo
{
	class Program
	{
		static void Main(string[] args)
		{
			string subKey = @"SOFTWARE\Pelvitia\CentralAdminAgent";
			string comAppLocKey = "ComAppLocation";
			string instLocKey = "InstallLocation";

			try
			{
				// The key is opened read-only; a missing key ends the run with the same message
				// the catch prints.
				Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(subKey, false);
				if (key == null)
				{
					Console.Write("Error Occurred.\n");
					return;
				}

				string comAppLoc = (string)key.GetValue(comAppLocKey);
				string instLoc = (string)key.GetValue(instLocKey);

				// 作業ディレクトリ
				string workDir = Path.Combine(Path.GetTempPath(), "AgentInfo");
				// 配置ディレクトリ
				string appDataDir = Path.Combine(workDir, "AppData");
				string instDataDir = Path.Combine(workDir, "InstData");

				// Deleting the folder first keeps leftovers from an earlier run out of the
				// archive.
				if (Directory.Exists(workDir))
				{
					Directory.Delete(workDir, true);
				}
				Directory.CreateDirectory(workDir);

				Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(comAppLoc, appDataDir, true);

				Directory.CreateDirectory(instDataDir);
				
				string copyFileName = "FMADevice_Setting.xml";
				File.Copy(
					Path.Combine(instLoc, copyFileName),
					Path.Combine(instDataDir, copyFileName));

				// アーカイブファイル名
				string archiveFile = "AgentInfo.cab";
				string cabPath = Path.Combine(Path.GetTempPath(), archiveFile);
				// CABファイル作成
				AMUtil.MakeCab(workDir, cabPath);

				string movePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), archiveFile);
				// File.Move throws if the target exists, so an older desktop copy is removed
				// first.
				if (File.Exists(movePath))
				{
					File.Delete(movePath);
				}
				File.Move(cabPath, movePath);
				// The staging folder is removed only on success; after a failure it stays until
				// the next run clears it at the start.
				Directory.Delete(workDir, true);
			}
			catch
			{
				Console.Write("Error Occurred.\n");
			}
		}
	}
}

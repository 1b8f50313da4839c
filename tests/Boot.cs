using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Boots the host's scenes the way `dotnet run --project host` does, with a fresh save folder.
public static class Boot
{
	public static string NewSaveFolder()
	{
		string l_Folder = Path.Combine(Path.GetTempPath(), "hackroute-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(l_Folder);
		return l_Folder;
	}

	public static string Start(params string[] i_Args)
	{
		string[] l_Args = new string[i_Args.Length + 4];
		l_Args[0] = "--seed";
		l_Args[1] = "1";
		l_Args[2] = "--save";
		l_Args[3] = NewSaveFolder();
		Array.Copy(i_Args, 0, l_Args, 4, i_Args.Length);
		return GameHost.Start(l_Args);
	}
}

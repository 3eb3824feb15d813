using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Runs the built host example as its own process on a save folder, as a player would:
/// typed commands in, what `show` prints out. The game keeps its state in statics, so each run
/// needs a process of its own.
/// </summary>
public sealed class GameHost : IDisposable
{
	public readonly string SaveDir;
	Process proc;
	readonly StringBuilder errors = new StringBuilder();

	public GameHost(string saveDir = null)
	{
		SaveDir = saveDir ?? NewSaveDir();
	}

	public static string NewSaveDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// host/bin/&lt;Configuration&gt;/net10.0/host.dll beside this test assembly's tests/bin/&lt;Configuration&gt;/net10.0.
	/// </summary>
	static string HostDll()
	{
		DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string tfm = dir.Name;
		string config = dir.Parent.Name;
		string root = dir.Parent.Parent.Parent.Parent.FullName;
		return Path.Combine(root, "host", "bin", config, tfm, "host.dll");
	}

	public GameHost Start(string arg = null)
	{
		ProcessStartInfo psi = new ProcessStartInfo("dotnet");
		psi.ArgumentList.Add(HostDll());
		if (arg != null)
		{
			psi.ArgumentList.Add(arg);
		}
		psi.RedirectStandardInput = true;
		psi.RedirectStandardOutput = true;
		psi.RedirectStandardError = true;
		psi.UseShellExecute = false;
		psi.Environment["UNITY_PERSISTENT_DATA_PATH"] = SaveDir;
		proc = Process.Start(psi);
		proc.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (errors) errors.AppendLine(e.Data); };
		proc.BeginErrorReadLine();
		return this;
	}

	/// <summary>
	/// Sends commands (tap, swipe, wait); their output is read by the next Show.
	/// </summary>
	public GameHost Do(params string[] commands)
	{
		foreach (string c in commands)
		{
			proc.StandardInput.WriteLine(c);
		}
		proc.StandardInput.Flush();
		return this;
	}

	/// <summary>
	/// Everything printed since the last Show, through the `show` output ending in `---`.
	/// </summary>
	public List<string> Show(string name = "")
	{
		Do("show " + name);
		List<string> lines = new List<string>();
		string line;
		while ((line = proc.StandardOutput.ReadLine()) != null && line != "---")
		{
			lines.Add(line);
		}
		Assert.True(line != null, "the host ended early:\n" + string.Join("\n", lines) + "\n" + Errors);
		return lines;
	}

	/// <summary>
	/// The text of the shown label whose path ends with name, or null.
	/// </summary>
	public static string Label(List<string> lines, string name)
	{
		foreach (string l in lines)
		{
			int q = l.IndexOf(" \"", StringComparison.Ordinal);
			if (q > 0 && l.Substring(0, q).EndsWith("/" + name, StringComparison.Ordinal))
			{
				return l.Substring(q + 2, l.LastIndexOf('"') - q - 2);
			}
		}
		return null;
	}

	public static bool Has(List<string> lines, string part)
	{
		return lines.Any(l => l.Contains(part));
	}

	/// <summary>
	/// The board as shown: cellN's background sprite is its value's sprite (1, 2, 3 for 3, 4 for
	/// 6...); empty cells show nothing.
	/// </summary>
	public int[] Board()
	{
		int[] ids = new int[16];
		foreach (string l in Show("cells"))
		{
			int c = l.IndexOf("/cells/cell", StringComparison.Ordinal);
			if (c < 0 || !l.Contains("/obj/bg "))
			{
				continue;
			}
			string rest = l.Substring(c + "/cells/cell".Length);
			int index = int.Parse(rest.Substring(0, rest.IndexOf('/')));
			ids[index] = int.Parse(l.Substring(l.LastIndexOf(' ') + 1));
		}
		return ids;
	}

	public string Errors
	{
		get { lock (errors) return errors.ToString(); }
	}

	public void Quit()
	{
		if (proc == null)
		{
			return;
		}
		Do("quit");
		Assert.True(proc.WaitForExit(60000), "the host did not quit");
		proc.WaitForExit();
		proc = null;
	}

	public void Dispose()
	{
		if (proc != null && !proc.HasExited)
		{
			proc.Kill();
		}
	}
}

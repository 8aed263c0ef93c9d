/*
 * Starts the example host as a separate dotnet process over a fresh temporary config folder,
 * gathers its standard output into a queue and polls that queue for expected lines. Quit presses
 * Enter and closes input, so the host destroys the plugin and exits. Each test then checks the
 * gathered output or the config file the plugin left behind.
 */
using System.Collections.Concurrent;
using System.Diagnostics;

/// <summary>The plugin's start and config jobs, each through the example host in a process of its own and a fresh config folder.</summary>
public class HostTests
{
	/// <summary>
	/// xUnit builds a new instance for each test, so every test gets its own empty folder and so
	/// starts with no config file.
	/// </summary>
	private readonly string _folder = Directory.CreateTempSubdirectory().FullName;

	/// <summary>
	/// This is the same path that BaseUnityPlugin builds: the config folder plus the plugin's GUID
	/// and ".cfg".
	/// </summary>
	private string ConfigFile => Path.Combine(_folder, "drarono.CrazyConsumables.cfg");

	[Fact]
	public void HostLoadsThePluginAndAwakeRunsToItsEnd()
	{
		using Host host = new(_folder);
		// Print writes this line last, so it shows that loading and the world start have finished;
		// effects are the bundle prefabs that have no ItemDrop and are found in ZNetScene, in
		// bundle order.
		host.WaitFor("effects in the scene: sfx_WildPotion, sfx_Soda, vfx_WildPotion, vfx_FateElixir");
		host.WaitFor("Waiting");
		Assert.Equal(0, host.Quit());
		// Only standard output is gathered, so this covers logged errors and exception text
		// printed there.
		Assert.DoesNotContain(host.Output, line => line.Contains("Exception") || line.StartsWith("[Error"));
	}

	[Fact]
	public void ConfigIsWrittenInBepInExLayoutAndAValueInTheFileIsTakenAtTheNextStart()
	{
		// The first run finds no file, so Bind keeps every default and Save writes the file in
		// full.
		using (Host host = new(_folder)) host.Quit();
		Assert.Contains("[1 - General]\n\n"
		                + "## If on, the configuration is locked and can be changed by server admins only. [Synced with Server]\n"
		                + "# Setting type: Toggle\n# Default value: On\nLock Configuration = On\n", File.ReadAllText(ConfigFile));

		// The comment lines can be left out, because ReadFile skips them and needs only the header
		// and the key line.
		File.WriteAllText(ConfigFile, "[1 - General]\nLock Configuration = Off\n");
		using (Host host = new(_folder)) host.Quit();
		// The value Off is read from the file, while the default line is rewritten from the
		// DefaultValue, which is still On.
		Assert.Contains("# Default value: On\nLock Configuration = Off\n", File.ReadAllText(ConfigFile));
	}

	[Fact]
	public void EditingTheFileWhileTheHostWaitsReloadsIt()
	{
		using Host host = new(_folder);
		host.WaitFor("Waiting");
		Edit("[1 - General]\nLock Configuration = Off\n");
		host.WaitFor("[Debug  :CrazyConsumables] ReadConfigValues called");
		Thread.Sleep(200);
		Assert.Equal(0, host.Quit());
		Assert.Contains("# Default value: On\nLock Configuration = Off\n", File.ReadAllText(ConfigFile));
	}

	[Fact]
	public void AMalformedValueLogsTheErrorsAndTheOldValueStays()
	{
		using Host host = new(_folder);
		host.WaitFor("Waiting");
		Edit("[1 - General]\nLock Configuration = Maybe\n");
		// Enum.Parse throws on "Maybe", and Reload leaves the entry at its old value, On, which
		// the save at quit writes back.
		host.WaitFor("[Error  :CrazyConsumables] There was an issue loading your drarono.CrazyConsumables.cfg");
		host.WaitFor("[Error  :CrazyConsumables] Please check your config entries for spelling and format!");
		Assert.Equal(0, host.Quit());
		Assert.Contains("Lock Configuration = On\n", File.ReadAllText(ConfigFile));
	}

	[Fact]
	public void DestroyingThePluginSavesAFileDeletedWhileTheHostRan()
	{
		using Host host = new(_folder);
		host.WaitFor("Waiting");
		File.Delete(ConfigFile);
		Assert.Equal(0, host.Quit());
		// The file was deleted, so this passes only if quitting writes it afresh.
		Assert.Contains("Lock Configuration = On\n", File.ReadAllText(ConfigFile));
	}

	/// <summary>Replaces the config file in one step, so that the watcher never sees it half written.</summary>
	private void Edit(string text)
	{
		// The temporary file is in the same folder, so Move is a rename that swaps in the whole
		// file at once.
		string edited = Path.Combine(_folder, "edited.tmp");
		File.WriteAllText(edited, text);
		File.Move(edited, ConfigFile, true);
	}

	private sealed class Host : IDisposable
	{
		/// <summary>
		/// This bounds both WaitFor and Quit, so a host that hangs fails the test instead of
		/// stalling it.
		/// </summary>
		private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(60);
		private readonly Process _process;

		public readonly ConcurrentQueue<string> Output = new();

		public Host(string configFolder)
		{
			// Standard input is redirected so that Quit can press Enter. Standard error is not
			// redirected, so a usage error is not seen in Output.
			_process = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { Path.Combine(AppContext.BaseDirectory, "Example.dll"), configFolder }, RedirectStandardInput = true, RedirectStandardOutput = true })!;
			// A null Data marks the end of the stream. The queue is concurrent because this
			// handler runs on another thread while WaitFor reads the queue.
			_process.OutputDataReceived += (_, line) => { if (line.Data != null) Output.Enqueue(line.Data); };
			_process.BeginOutputReadLine();
		}

		public void WaitFor(string text)
		{
			Stopwatch waited = Stopwatch.StartNew();
			while (!Output.Any(line => line.Contains(text)))
			{
				// The wait fails early if the host has exited, since no new line can come after
				// that.
				Assert.True(waited.Elapsed < Timeout && !_process.HasExited, $"no line '{text}' in:\n{string.Join("\n", Output)}");
				Thread.Sleep(20);
			}
		}

		/// <summary>Presses Enter, which destroys the plugin, and returns the host's exit code.</summary>
		public int Quit()
		{
			_process.StandardInput.WriteLine();
			// Closing input also means a ReadLine that is still waiting gets end of input.
			_process.StandardInput.Close();
			Assert.True(_process.WaitForExit(Timeout));
			// WaitForExit with a timeout can return before the asynchronous output handlers have
			// run; this call without one waits for them, so Output is complete.
			_process.WaitForExit();
			return _process.ExitCode;
		}

		public void Dispose()
		{
			// This is reached only when a test failed before Quit, and it keeps a stray host from
			// outliving the test.
			if (!_process.HasExited) _process.Kill();
			_process.Dispose();
		}
	}
}

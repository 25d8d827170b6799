// Runs the game in-process as the host program does: a fresh start (engine, static game state and
// the plug-ins' static state as a new process would have them), then host commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class TestGame : IDisposable
{
	public readonly string PrefsFile;
	public readonly Host Host;
	readonly StringWriter _output = new StringWriter();
	readonly TextWriter _console = Console.Out;
	int _read;

	// Starts the game with a new, empty PlayerPrefs file, or with the given one.
	public TestGame(string prefsFile = null)
	{
		PrefsFile = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
		Console.SetOut(_output);
		Player.Reset();
		ResetStatics(typeof(GameState).Assembly);
		ResetStatics(typeof(OT).Assembly);
		Host.Start(PrefsFile);
		Host = new Host { Out = _output };
	}

	// A new process would run every static initializer again.
	static void ResetStatics(Assembly assembly)
	{
		foreach (Type type in assembly.GetTypes())
		{
			if (type.Namespace == "UnityEngine" || type.ContainsGenericParameters) continue;
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, field.FieldType.IsValueType ? Activator.CreateInstance(field.FieldType) : null);
			if (type.TypeInitializer == null) continue;
			// Reflection runs a type initializer once only; a direct call runs it again.
			var initializer = new DynamicMethod("cctor", null, null, type.Module, true);
			ILGenerator il = initializer.GetILGenerator();
			il.Emit(OpCodes.Call, type.TypeInitializer);
			il.Emit(OpCodes.Ret);
			initializer.Invoke(null, null);
		}
	}

	// Runs host commands; returns what they printed (echo, screen, audio and log lines).
	public string Run(params string[] commands)
	{
		int start = _output.GetStringBuilder().Length;
		foreach (string command in commands) Host.Execute(command);
		return _output.ToString().Substring(start);
	}

	public string Screen()
	{
		return Host.Describe();
	}

	// Everything printed since the last call.
	public string NewOutput()
	{
		string all = _output.ToString();
		string text = all.Substring(_read);
		_read = all.Length;
		return text;
	}

	public string Output { get { return _output.ToString(); } }

	public static T Find<T>() where T : Component
	{
		return Player.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	// Main menu, as the player sees it after the start.
	public void ToMainMenu()
	{
		Run("wait 3");
		Assert.Equal("MainMenu", Player.SceneName);
	}

	public void ToLevelSelect()
	{
		ToMainMenu();
		Run("send Play PlayClicked", "wait 3");
		Assert.Equal("LevelSelect", Player.SceneName);
	}

	// The options menu as a player uses it (each "NAME [MESSAGE]": a checkbox to click, or a button
	// and its message), then the main map and the level with the given number.
	public static TestGame InLevel(string number, params string[] options)
	{
		var game = new TestGame();
		game.ToMainMenu();
		game.Run("send Options OptionsClicked");
		foreach (string option in options) game.Run("send " + option + (option.Contains(' ') ? "" : " OnClick"));
		game.Run("send OptionsOk OptionsOkClicked", "send Play PlayClicked", "wait 3", "send " + number + " OnClick", "wait 3");
		Assert.True(Player.SceneName == "Game" && Find<LevelPlayer>().IsPlaying, game.Output);
		return game;
	}

	public void AssertNoErrors()
	{
		Assert.True(Debug.ErrorCount == 0, Output);
	}

	public void Dispose()
	{
		Console.SetOut(_console);
		Player.Reset();
		if (File.Exists(PrefsFile)) File.Delete(PrefsFile);
	}
}

/*
 * Round-trips values through ES2Writer and ES2Reader and checks each save location, optimize mode
 * and refusal. Files go under one temp folder named with a new Guid, so separate runs never see
 * each other's saves. Settings builds identifiers under that folder, Save writes one record for
 * each (value, tag) pair and then calls Save, and Errors captures what Debug.LogError and
 * LogWarning print. Tests run one at a time because they share process-wide state: Console.Error,
 * Application.platform and the in-memory PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SaveLoadTests
{
	/// <summary>
	/// Set once when the class is first used, so every test in a run shares this folder.
	/// </summary>
	static readonly string folder = Path.Combine (Path.GetTempPath (), "es2tests-" + Guid.NewGuid ());

	/// <summary>
	/// The identifier may carry a tag: "exists.dat?tag=score" becomes folder/exists.dat?tag=score,
	/// which ES2FilenameData splits at the '?' into the file path and the tag "score".
	/// </summary>
	static ES2Settings Settings (string identifier, ES2Settings.OptimizeMode mode = ES2Settings.OptimizeMode.Speed)
	{
		return new ES2Settings (Path.Combine (folder, identifier)) { optimizeMode = mode };
	}

	/// <summary>
	/// Pairs are written in the order given; the using disposes the writer even when a write
	/// throws.
	/// </summary>
	static void Save (ES2Settings settings, params (object value, string tag)[] records)
	{
		using (ES2Writer writer = ES2Writer.Create (settings)) {
			foreach (var record in records)
				writer.Write (record.value, record.tag);
			writer.Save ();
		}
	}

	/// <summary>
	/// Debug.LogError and LogWarning write to Console.Error, so a StringWriter swapped in for it
	/// collects their text. The finally restores the real stream even when the action or an
	/// assertion inside it throws.
	/// </summary>
	static string Errors (Action action)
	{
		TextWriter standardError = Console.Error;
		StringWriter errors = new StringWriter ();
		Console.SetError (errors);
		try {
			action ();
		} finally {
			Console.SetError (standardError);
		}
		return errors.ToString ();
	}

	// A Speed-mode file save, which threw while staged in a tmp file.
	[Fact]
	public void FileSaveReadsBackEachType ()
	{
		ES2Settings settings = Settings ("types/save.dat");
		// The f suffix matters, because ES2_float unboxes with (float), which throws on a boxed
		// double.
		Save (settings, (7, "int"), (1.5f, "float"), (true, "bool"), ("hi", "string"), (new Vector3 (1, 2, 3), "vector"));
		using (ES2Reader reader = ES2Reader.Create (settings)) {
			Assert.Equal (7, reader.Read<int> ("int"));
			Assert.Equal (1.5f, reader.Read<float> ("float"));
			Assert.True (reader.Read<bool> ("bool"));
			Assert.Equal ("hi", reader.Read<string> ("string"));
			Assert.Equal (new Vector3 (1, 2, 3), reader.Read<Vector3> ("vector"));
			// ReadHeader throws KeyNotFoundException when ScanToTag finds no record with the tag.
			Assert.Throws<KeyNotFoundException> (() => reader.Read<int> ("missing"));
		}
	}

	// The first save's Base64 text ends in padding, which the appended text once broke.
	[Fact]
	public void PlayerPrefsAppendAddsToTheKey ()
	{
		ES2Settings settings = new ES2Settings ("appendkey") { saveLocation = ES2Settings.SaveLocation.PlayerPrefs };
		Save (settings, (5, "first"));
		// Checks that the first text really ends in padding, since the append below only covers
		// that case if it does.
		Assert.EndsWith ("=", PlayerPrefs.GetString ("appendkey"));
		// The same settings, now in Append mode, so the second save adds to the key instead of
		// replacing it.
		settings.fileMode = ES2Settings.ES2FileMode.Append;
		Save (settings, ("more", "second"));
		using (ES2Reader reader = ES2Reader.Create (settings)) {
			Assert.Equal (5, reader.Read<int> ("first"));
			Assert.Equal ("more", reader.Read<string> ("second"));
		}
	}

	// A .bytes asset loads; another extension logs its error and still loads. A missing
	// asset logs its error and reads as no tags.
	[Theory]
	[InlineData ("asset.bytes", false)]
	[InlineData ("otherasset.txt", true)]
	public void ResourcesAssetLoads (string asset, bool logsError)
	{
		// Resources.Load looks for NAME.* by the path without its extension: "otherasset.txt" is
		// looked up as "otherasset", finds the .txt file and comes back as a TextAsset, because
		// only .prefab gives a GameObject.
		Save (new ES2Settings (Path.Combine (AppContext.BaseDirectory, "Resources", asset)), (9, "level"));
		ES2Settings settings = new ES2Settings (asset) { saveLocation = ES2Settings.SaveLocation.Resources };
		ES2Reader reader = null;
		// The reader is assigned inside the lambda so that it can still be used after Errors
		// returns.
		Assert.Equal (logsError, Errors (() => reader = ES2Reader.Create (settings)).Contains ("'.bytes'"));
		Assert.Equal (9, reader.Read<int> ("level"));
		ES2Settings missing = new ES2Settings ("missingasset.bytes") { saveLocation = ES2Settings.SaveLocation.Resources };
		// With no matching file Resources.Load gives null, and the reader is expected to log this
		// and report no tags instead of throwing.
		Assert.Contains ("does not exist", Errors (() => Assert.False (ES2Reader.Create (missing).TagExists ("level"))));
	}

	[Fact]
	public void MemoryReaderReadsSavedBytes ()
	{
		ES2Settings settings = Settings ("memory.dat");
		Save (settings, ("in memory", "text"));
		// The memory reader parses the saved file's bytes directly, without going through any
		// settings.
		using (ES2Reader reader = new ES2MemoryReader (File.ReadAllBytes (settings.filenameData.filePath)))
			Assert.Equal ("in memory", reader.Read<string> ("text"));
	}

	[Fact]
	public void TagExistsForTheSettingsTagAndAnother ()
	{
		Save (Settings ("exists.dat"), (1, "score"));
		using (ES2Reader reader = ES2Reader.Create (Settings ("exists.dat?tag=score"))) {
			// With no argument, the tag taken from the identifier ("score") is checked.
			Assert.True (reader.TagExists ());
			Assert.True (reader.TagExists ("score"));
			Assert.False (reader.TagExists ("other"));
		}
	}

	// Delete, a Save that replaces its tag and keeps the others, and Save(false), which
	// keeps nothing of the file.
	[Fact]
	public void DeleteAndResaveReplaceTags ()
	{
		Save (Settings ("delete.dat"), (1, "a"), (2, "b"), (3, "c"));
		using (ES2Writer writer = ES2Writer.Create (Settings ("delete.dat"))) {
			// DeleteTag returns true only after finding "b", and it then hands the writer every
			// other record.
			Assert.True (writer.Delete ("b"));
			writer.Save (false);
		}
		// After the delete the file holds a=1 and c=3; this save replaces a with 10 and keeps c.
		Save (Settings ("delete.dat?tag=a"), (10, "a"));
		using (ES2Reader reader = ES2Reader.Create (Settings ("delete.dat"))) {
			Assert.Equal (10, reader.Read<int> ("a"));
			Assert.False (reader.TagExists ("b"));
			Assert.Equal (3, reader.Read<int> ("c"));
		}
		using (ES2Writer writer = ES2Writer.Create (Settings ("delete.dat?tag=a"))) {
			writer.Write (11, "a");
			writer.Save (false);
		}
		// The last save wrote only a=11, so c is gone.
		using (ES2Reader reader = ES2Reader.Create (Settings ("delete.dat")))
			Assert.False (reader.TagExists ("c"));
	}

	[Fact]
	public void TransformLoadsOnlyIntoAnExistingOne ()
	{
		ES2Settings settings = Settings ("transform.dat");
		GameObject saved = new GameObject ();
		saved.transform.position = new Vector3 (4, 5, 6);
		Save (settings, (saved.transform, "transform"));
		Transform loaded = new GameObject ().transform;
		using (ES2Reader reader = ES2Reader.Create (settings)) {
			// Calls ES2_Transform.Read with the existing Transform, which sets its position to (4,
			// 5, 6).
			reader.Read<Transform> ("transform", loaded);
			Assert.Equal (new Vector3 (4, 5, 6), loaded.position);
			Assert.Contains ("not supported", Errors (() => Assert.Null (reader.Read<Transform> ("transform"))));
		}
	}

	// A ReadAll save once left the file empty.
	[Theory]
	[InlineData (ES2Settings.OptimizeMode.LowMemory)]
	[InlineData (ES2Settings.OptimizeMode.ReadAll)]
	public void OptimizeModesSaveDeleteAndLoad (ES2Settings.OptimizeMode mode)
	{
		// The mode is part of the file name, so the two theory cases never share a file.
		ES2Settings settings = Settings ("modes-" + mode + ".dat", mode);
		Save (settings, (1, "int"), ("two", "string"), (new Vector3 (3, 3, 3), "vector"));
		using (ES2Writer writer = ES2Writer.Create (settings)) {
			writer.Delete ("int");
			writer.Save (false);
		}
		// The staging file is the path with "tmp" appended; it must be gone once the save
		// finishes.
		Assert.False (File.Exists (settings.filenameData.filePath + "tmp"));
		using (ES2Reader reader = ES2Reader.Create (settings)) {
			Assert.False (reader.TagExists ("int"));
			Assert.Equal ("two", reader.Read<string> ("string"));
			Assert.Equal (new Vector3 (3, 3, 3), reader.Read<Vector3> ("vector"));
		}
	}

	[Fact]
	public void RefusalsLogAndFallBack ()
	{
		Assert.Contains ("URL", Errors (() => Assert.Null (ES2Writer.Create (new ES2Settings ("http://example/save")))));
		Assert.Contains ("URL", Errors (() => Assert.Null (ES2Reader.Create (new ES2Settings ("https://example/save")))));
		ES2Settings resources = new ES2Settings ("refused.bytes") { saveLocation = ES2Settings.SaveLocation.Resources };
		Assert.Contains ("Resources", Errors (() => Assert.Null (ES2Writer.Create (resources))));

		ES2Settings settings = Settings ("web.dat");
		Application.platform = RuntimePlatform.WindowsWebPlayer;
		try {
			Errors (() => Save (settings, (8, "web")));
			// On a web player platform the save is expected to create no file, yet the value still
			// reads back through the same settings.
			Assert.False (File.Exists (settings.filenameData.filePath));
			Errors (() => Assert.Equal (8, ES2Reader.Create (settings).Read<int> ("web")));
		} finally {
			// The platform is static, so it is restored even when an assertion fails, or later
			// tests would run as the web player.
			Application.platform = RuntimePlatform.LinuxPlayer;
		}
	}

	[Fact]
	public void TypeLookupGivesRegisteredTypes ()
	{
		Assert.Equal (typeof(Vector3), ES2TypeManager.GetES2Type (typeof(Vector3)).type);
		// DateTime is not among the types ES2Init registers, so the lookup gives null rather than
		// throwing.
		Assert.Null (ES2TypeManager.GetES2Type (typeof(DateTime)));
	}
}

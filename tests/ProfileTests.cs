/*
 * Tests the key-value settings file and the user profile, covering file round trips, height in
 * feet and inches, credential encryption and email checks. Every test that touches files first
 * points the data folder at a new temporary directory.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class ProfileTests
{
	// A fresh data folder and scene, with the profile and the status panel it reports to.
	static UserProfile NewProfile()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.NewScene();
		GameObject go = new GameObject("App");
		go.AddComponent<LoadingPanel>();
		UserProfile profile = go.AddComponent<UserProfile>();
		Engine.Load();
		profile.Init();
		return profile;
	}

	[Fact]
	public void KeyValueDataRoundTripsThroughItsFile()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		KeyValueData data = new KeyValueData();
		// Loading reports false while the file does not exist yet.
		Assert.False(data.LoadFromFile("values.ini"));

		data.SetInt("age", 42);
		data.SetBool("music", true);
		// The newline, backslash and equals sign must all survive saving and loading unchanged.
		data.SetString("notes", "line one\nline two \\ = end");
		data.SaveToFile("values.ini");

		KeyValueData loaded = new KeyValueData();
		Assert.True(loaded.LoadFromFile("values.ini"));
		Assert.Equal(42, loaded.GetInt("age"));
		Assert.True(loaded.GetBool("music"));
		Assert.Equal("line one\nline two \\ = end", loaded.GetString("notes", null));
		// Absent keys read as 0, false or the supplied fallback.
		Assert.Equal(0, loaded.GetInt("missing"));
		Assert.False(loaded.GetBool("missing"));
		Assert.Equal("fallback", loaded.GetString("missing", "fallback"));
	}

	[Fact]
	public void HeightIsKeptInInchesAndShownInFeetAndInches()
	{
		UserProfile profile = NewProfile();
		profile.height_feet = 5;
		profile.height_inches = 11;
		// Height is stored in inches: 5 * 12 + 11 = 71. Raising feet to 6 keeps the 11 inches,
		// giving 83.
		Assert.Equal(71, profile.height);
		Assert.Equal(5, profile.height_feet);
		Assert.Equal(11, profile.height_inches);

		profile.height_feet = 6;
		Assert.Equal(83, profile.height);
		// Setting a height part marks the profile as changed.
		Assert.True(profile.profileChanged);
	}

	[Fact]
	public void CredentialsDecryptToWhatWasEncrypted()
	{
		string secret = "p@ss-{word}'!";
		string encrypted = UserProfile.Encrypt(secret);
		Assert.NotEqual(secret, encrypted);
		Assert.Equal(secret, UserProfile.Decrypt(encrypted));
	}

	[Fact]
	public void EmailAddressesAreValidated()
	{
		UserProfile profile = NewProfile();
		Assert.True(profile.ValidEmail("jane.doe@mail.example.com"));
		Assert.True(profile.ValidEmail("o'brien+fit@example.org"));
		Assert.False(profile.ValidEmail(string.Empty));
		Assert.False(profile.ValidEmail("jane@example"));
		// An empty address, a domain without a dot, a leading dot, a doubled dot and a doubled at
		// sign are each rejected. Apostrophes and plus signs pass.
		Assert.False(profile.ValidEmail(".jane@example.com"));
		Assert.False(profile.ValidEmail("jane..doe@example.com"));
		Assert.False(profile.ValidEmail("jane@@example.com"));
	}
}

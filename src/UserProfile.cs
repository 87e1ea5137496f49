/*
 * Keeps one user's profile and app settings in a KeyValueData store saved to userprofile.ini, and
 * mirrors it to a remote Parse UserProfile record. Init loads or resets the local store, then
 * starts LogIn. LogIn registers an account with a random GUID username and password when
 * PlayerPrefs holds no username, authenticates with the decrypted stored credentials, and loads
 * the first profile record that points at that user. Every property setter writes the store and
 * raises one of three change flags. UpdateProfile, run on pause and quit, saves the file and, once
 * authenticated, creates or updates the remote record.
 */
using UnityEngine;
using System.Collections;
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// Profile values live only in userProfile; each property below reads and writes it directly, so
/// there are no cached copies to keep in sync.
/// </summary>
public class UserProfile : Singleton<UserProfile>
{
	//
	// Memebers
	//

	public enum Gender
	{
		Unknown,
		Male,
		Female
	};

	public enum FitnessLevel
	{
		Unknown,
		Beginner,
		Intermediate,
		Advanced
	};

	public enum ProfileState
	{
		Init,
		LoggedOut,
		CreatingProfile,
		Authenticating,
		LoadingProfile,
		ProfileLoaded,
		CantConnect
	}

	/// <summary>
	/// Init compares the stored "profile_version" with this; raising it resets every older install
	/// to defaults and drops its stored credentials, so the next LogIn registers a new account.
	/// </summary>
	private const int CurrentProfileVersion = 1;

	/// <summary>
	/// Encrypt and Decrypt both take their key from this constant's UTF-8 bytes, so changing it
	/// leaves credentials already in PlayerPrefs undecryptable.
	/// </summary>
	private const string ENCRYPTION_KEY = "12345678901234567890123456789012";

	/// <summary>
	/// Setters raise these by category; CreateDefaultProfile and LoadUserProfileFromParseProfile
	/// clear them, and UpdateProfile saves nothing unless at least one is true.
	/// </summary>
	public bool settingsChanged = false;
	public bool profileChanged = false;
	public bool goalsChanged = false;

	//Parse Interface
	private ParseClass profileClass;
	/// <summary>
	/// Set by Authenticate and later used as the "user" pointer on the remote profile record.
	/// </summary>
	private ParseInstance authorizedUser;
	/// <summary>
	/// Stays null until RetrieveProfile finds a record or coUpdateProfile creates one; while null,
	/// isBusy is false and FillParseProfile and LoadUserProfileFromParseProfile return at once.
	/// </summary>
	private ParseInstance parseUserProfile;

	//Cloud Data
	private KeyValueData userProfile;
	
	//States
	public bool newUser = false;
	/// <summary>
	/// Raised and lowered around the coroutines' waits so other code can poll progress;
	/// authenticated gates profile retrieval and remote saves, and cantConnect is set when
	/// registration or login fails.
	/// </summary>
	public bool loadingProfile;
	public bool creatingUser;
	public bool authenticating;
	public bool authenticated;
	public bool cantConnect;
	
	//
	// Public methods
	//



	public void Init()
	{
		// Init must run before any property is used, because every property goes through the
		// userProfile created here.
		profileClass = new ParseClass("/classes/UserProfile");
		userProfile = new KeyValueData();	

		// The flag is set after CreateDefaultProfile, which clears it, so the very first
		// UpdateProfile writes the new file even without user edits.
		if( !userProfile.LoadFromFile("userprofile.ini") )
		{
			Debug.Log("Creating default profile");
			CreateDefaultProfile();
			settingsChanged = true;
		}
		else
		{			
			// The run count survives the reset: a stored timesRun of 5 becomes 1 in
			// CreateDefaultProfile and is then set to 6. Deleting "username" makes isNewUser true,
			// so LogIn registers afresh.
			if( userProfile.GetInt( "profile_version" ) < CurrentProfileVersion )
			{
				Debug.Log("Replacing old profile");
				int times = timesRun;
				CreateDefaultProfile();
				timesRun = times + 1;
				PlayerPrefs.DeleteKey( "username" );
				PlayerPrefs.DeleteKey("password");
				PlayerPrefs.Save();
			}
			else
			{
				Debug.Log("Loaded profile");
				// The timesRun setter raises settingsChanged, so each normal launch is written out
				// on the next pause or quit.
				timesRun++;
			}
		}
		StartCoroutine( LogIn() );
	}

	/// <summary>
	/// Saves only when the app is pausing, not when it resumes.
	/// </summary>
	void OnApplicationPause(bool pause) 
	{ 
		if (pause)
		{
			Debug.Log("Paused");
			UpdateProfile();
		}
	} 

	void OnApplicationQuit()
	{
		Debug.Log("Quit");
		UpdateProfile();
	}

	//
	// Properties
	//

	public bool hasConnectivity
	{
		// Reports only whether a network path exists; server calls can still fail while this is
		// true.
		get { return Application.internetReachability != NetworkReachability.NotReachable; }
	}

	public bool isBusy
	{
		get 
		{ 
			if( parseUserProfile == null )
			{ 
				return false;
			}
			// True while the remote profile's last request is still outstanding.
			return ( parseUserProfile.isDone == false ); 
		}
	}
	
	public bool isNewUser
	{
		// Depends only on the PlayerPrefs "username" key, so deleting that key, as Init does on a
		// version change, makes the next login register a new account.
		get { return PlayerPrefs.HasKey( "username" ) == false; }
	}

	//
	// Methods 
	//

	IEnumerator LogIn()
	{
		// With no connectivity every step is skipped and authenticated stays false, so
		// UpdateProfile only writes the local file.
		if( hasConnectivity )
		{	
			if( isNewUser )
			{
				yield return StartCoroutine( CreateNewUser() );
			}
			
			// Checked again rather than using else: once CreateNewUser succeeds the username is
			// stored and authentication follows at once; if all its tries failed, the user is
			// still new and login is skipped.
			if( isNewUser == false )
			{
				Debug.Log("call Authenticate");
				yield return StartCoroutine( Authenticate() );
			}
			// RetrieveProfile queries through authorizedUser, so it may only run after a
			// successful login.
			if( authenticated == true )
			{
				yield return StartCoroutine( RetrieveProfile() );
			}
		}
		
		LoadingPanel.instance.Hide();
	}

	/// <summary>
	/// Defaults go through the setters, which raise change flags; the last three lines clear them
	/// so defaults alone do not count as edits.
	/// </summary>
	public void CreateDefaultProfile()
	{
		userProfile.SetInt( "profile_version", CurrentProfileVersion );
		timesRun = 1;

		firstName = string.Empty;
		lastName = string.Empty;
		email = string.Empty;
		gender = Gender.Unknown;
		age = 0;
		weight = 0;
		height = 0;
		fitnessLevel = FitnessLevel.Unknown;

		injuredKnee = false;
		injuredShoulder = false;
		injuredBack = false;

		startingWeight = 0;
		goalWeight = 0;
		startingWeight = 0;
		workoutsPerWeek = 0;
		pushupsAtOneTime = 0;
		notes = string.Empty;

		trainerVoice = true;
		music = true;
		exerciseTitles = true;
		settingsChanged = false;
		profileChanged = false;
		goalsChanged = false;
	}
	
	/// <summary>
	/// Only copies values into the remote record; the caller must then call Create or Update. Enums
	/// are written as their names so LoadUserProfileFromParseProfile can parse them back. The
	/// platform, language and screen size fields (for example "1920x1080") are never read back.
	/// </summary>
	public void FillParseProfile()
	{
		if( parseUserProfile == null )
		{
			return;
		}

		parseUserProfile.Set( "profile_version", CurrentProfileVersion  );
		
		parseUserProfile.Set( "timesRun", timesRun );
		parseUserProfile.Set( "firstName", firstName );
		parseUserProfile.Set( "lastName", lastName );
		parseUserProfile.Set( "email", email );
		parseUserProfile.Set( "gender", gender.ToString() );
		parseUserProfile.Set( "age", age );
		parseUserProfile.Set( "weight", weight );
		parseUserProfile.Set( "height", height );
		parseUserProfile.Set( "fitnessLevel", fitnessLevel.ToString() );

		parseUserProfile.Set( "injuredKnee", injuredKnee );
		parseUserProfile.Set( "injuredShoulder", injuredShoulder );
		parseUserProfile.Set( "injuredBack", injuredBack );

		parseUserProfile.Set( "startingWeight", startingWeight );
		parseUserProfile.Set( "goalWeight", goalWeight );
		parseUserProfile.Set( "workoutsPerWeek", workoutsPerWeek );
		parseUserProfile.Set( "pushupsAtOneTime", pushupsAtOneTime );
		parseUserProfile.Set( "notes", notes );


		parseUserProfile.Set( "trainerVoice", trainerVoice );	
		parseUserProfile.Set( "music", music );
		parseUserProfile.Set( "exerciseTitles", exerciseTitles );

		parseUserProfile.Set( "platform", Application.platform.ToString() );
		parseUserProfile.Set( "systemLanguage", Application.systemLanguage.ToString() );
		parseUserProfile.Set( "screenSize", Screen.width.ToString() + "x" + Screen.height.ToString() );
	}
	
	
	/// <summary>
	/// Reading each value back through the setters raises the change flags, so they are cleared
	/// after the file is saved to stop downloaded data being pushed straight back.
	/// "profile_version" is not read; the local one is kept.
	/// </summary>
	public void LoadUserProfileFromParseProfile()
	{
		if( parseUserProfile == null )
		{
			return;
		}

		timesRun = parseUserProfile.Get<int>( "timesRun" );
		firstName = parseUserProfile.Get<string>( "firstName" );
		lastName = parseUserProfile.Get<string>( "lastName" );
		email = parseUserProfile.Get<string>( "email" );
		// The stored text must exactly match a Gender member name; Enum.Parse is case-sensitive
		// and throws on an unknown name.
		gender = (Gender)Enum.Parse( typeof(Gender), parseUserProfile.Get<string>( "gender" ) );
		age = parseUserProfile.Get<int>( "age" );
		weight = parseUserProfile.Get<int>( "weight" );
		height = parseUserProfile.Get<int>( "height" );
		fitnessLevel = (FitnessLevel)Enum.Parse( typeof(FitnessLevel), parseUserProfile.Get<string>( "fitnessLevel" ) );
		
		injuredKnee = parseUserProfile.Get<bool>( "injuredKnee" );
		injuredShoulder = parseUserProfile.Get<bool>( "injuredShoulder" );
		injuredBack = parseUserProfile.Get<bool>( "injuredBack" );
		
		startingWeight = parseUserProfile.Get<int>( "startingWeight" );
		goalWeight = parseUserProfile.Get<int>( "goalWeight" );
		workoutsPerWeek = parseUserProfile.Get<int>( "workoutsPerWeek" );
		pushupsAtOneTime = parseUserProfile.Get<int>( "pushupsAtOneTime" );
		notes = parseUserProfile.Get<string>( "notes" );
		
		trainerVoice = parseUserProfile.Get<bool>( "trainerVoice" );	
		music = parseUserProfile.Get<bool>( "music" );
		exerciseTitles = parseUserProfile.Get<bool>( "exerciseTitles" );

		userProfile.SaveToFile("userprofile.ini");
		Debug.Log("Saved userprofile.ini");

		settingsChanged = false;
		goalsChanged = false;
		profileChanged = false;
	}

	/// <summary>
	/// The UTF-8 bytes are encrypted in a single call with PKCS7 padding, which rounds the length
	/// up to the next 16-byte block before Base64. A 36-character GUID becomes 48 bytes, then 64
	/// Base64 characters.
	/// </summary>
	public static string Encrypt(string toEncrypt)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(ENCRYPTION_KEY);
		byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);	

		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;
		ICryptoTransform cTransform = rDel.CreateEncryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);	
		return Convert.ToBase64String(resultArray, 0, resultArray.Length);
	}

	/// <summary>
	/// Input must be Base64 produced by Encrypt with the same key; otherwise FromBase64String or
	/// TransformFinalBlock throws.
	/// </summary>
	public static string Decrypt(string toDecrypt)
	{
		byte[] keyArray = UTF8Encoding.UTF8.GetBytes(ENCRYPTION_KEY);
		byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);
		RijndaelManaged rDel = new RijndaelManaged();
		rDel.Key = keyArray;
		rDel.Mode = CipherMode.ECB;
		rDel.Padding = PaddingMode.PKCS7;		
		ICryptoTransform cTransform = rDel.CreateDecryptor();
		byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);			
		return UTF8Encoding.UTF8.GetString(resultArray);
	}

	/// <summary>
	/// Builds 64 characters from 64 random bytes. Each byte picks a character by remainder over the
	/// 83-character set's length minus one, 82; a byte of 200 gives 200 % 82 = 36, which is 'k'.
	/// </summary>
	public string GenerateRandomPassword()
	{
		string allowedChars = "ABCDEFGHIJKLMNOPQRSTUVWXYZ" + "abcdefghijklmnopqrstuvwxyz" + "1234567890" + "!@#$%^&*(),.[]{};':-=";
		string password = string.Empty;

		byte[] randomBytes = new byte[64];
		using (RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider())
		{
			rng.GetBytes(randomBytes);
		}

		for(int i = 0; i < 64; i++)
		{
			password += allowedChars[randomBytes[i] % (allowedChars.Length - 1)];
		}

		return password;
	}

	public bool ValidEmail(string emailAddress)
	{
		// Confirm the email is properly formatted
		string strReg = @"^(?!\.)(""([^""\r\\]|\\[""\r\\])*""|" + @"([-a-z0-9!#$%&'*+/=?^_`{|}~]|(?<!\.)\.)*)(?<!\.)" + @"@[a-z0-9][\w\.-]*[a-z0-9]\.[a-z][a-z\.]*[a-z]$";
		System.Text.RegularExpressions.Regex myRegex = new System.Text.RegularExpressions.Regex( strReg, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

		return myRegex.IsMatch(emailAddress);
	}
	
	public string GenerateRandomUsername()
	{
		// A new 36-character GUID string; if the server rejects it, CreateNewUser retries with a
		// fresh one.
		return Guid.NewGuid().ToString();
	}
	
	public string EncryptedUsername()
	{		
		// Returns the stored ciphertext unchanged, or an empty string when no user is stored.
		return PlayerPrefs.GetString( "username" );
	}
	
	//
	// Coroutines
	//
	
	public IEnumerator CreateNewUser()
	{	
		LoadingPanel.instance.Show( "Creating user..." );

		creatingUser = true;
		int tries = 0;
		// Up to 20 attempts, each with a new username and password. A failure sets cantConnect and
		// tries again; the loop stops at the first success.
		while( tries < 20 )
		{
			string username = GenerateRandomUsername();
			string password = GenerateRandomPassword();
						
			Debug.Log("Registering user: " + username);
			ParseInstance user = ParseClass.users.New();
			user.Set("username", username);
			user.Set("password", password);
			user.Create();
			
			// Polls once per frame until the request finishes.
			while (user.isDone == false)
			{
				yield return null;
			}
			
			if ( user.error != null )
			{
				Debug.Log( user.code );
				cantConnect = true;
			} 
			else 
			{
				Debug.Log("Created user: " + username);	
				// Credentials are stored only after the server accepts the account, encrypted for
				// Authenticate to decrypt.
				PlayerPrefs.SetString( "username", Encrypt( username ) );
				PlayerPrefs.SetString( "password", Encrypt( password ) );
				PlayerPrefs.Save();
				newUser = true;
				break;
			}

			tries++;
		}
		
		creatingUser = false;
			
		LoadingPanel.instance.Hide();
	}
	
	IEnumerator Authenticate () 
	{
		Debug.Log("Authenticate");
		
		authenticating = true;
		LoadingPanel.instance.Show( "Logging in..." );
		
		string username = Decrypt( PlayerPrefs.GetString( "username" ) );
		string password = Decrypt( PlayerPrefs.GetString( "password" ) );
		// The stored credentials are decrypted fresh on each login.
		authorizedUser = ParseClass.Authenticate (username, password);
		
		while (authorizedUser.isDone == false)
		{
			yield return null;
		}
		
		authenticating = false;
		
		// On failure authenticated stays false, so LogIn skips retrieval and UpdateProfile only
		// saves locally.
		if (authorizedUser.error != null) 
		{
			LoadingPanel.instance.Show( "Bad password" );
			Debug.Log ("An error occured, likely a bad password!");	
			cantConnect = true;
		} 
		else 
		{
			Debug.Log("Logged in");
			authenticated = true;
		}
		
		LoadingPanel.instance.Hide();
	}
	
	public IEnumerator RetrieveProfile()
	{	
		LoadingPanel.instance.Show( "Loading profile..." );

		loadingProfile = true;
		// Finds UserProfile records whose "user" field points at this user; coUpdateProfile writes
		// that pointer when it creates one.
		ParseInstanceCollection profiles = authorizedUser.FindReferencesIn( profileClass, "user" );
		
		while (profiles.isDone == false)
		{
			yield return null;
		}
		loadingProfile = false;

		if ( profiles.error != null ) 
		{ 
			yield break; 
		}
		
		Debug.Log("Found profiles: " + profiles.items.Length );
		
		// Only the first match is used. With no match parseUserProfile stays null, so the next
		// coUpdateProfile creates a record.
		if( profiles.items.Length > 0 )
		{
			Debug.Log("Loading existing profile");
			parseUserProfile = profiles.items[0];
			
			LoadUserProfileFromParseProfile();
			
			LoadingPanel.instance.Hide();
		}
	}
	
	public void UpdateProfile()
	{
		Debug.Log("UpdateProfile:");
		
		// The local file is saved whenever something changed; the remote record is touched only
		// after login.
		if( settingsChanged || profileChanged || goalsChanged )
		{		
			userProfile.SaveToFile("userprofile.ini");
			Debug.Log("Saved userprofile.ini");

			if( authenticated )
			{
				StartCoroutine( coUpdateProfile() );
			}
			else
			{
				Debug.Log("Not authenticated");	
			}
		}
		else
		{
			Debug.Log("No changes");		
		}
	}
	
	IEnumerator coUpdateProfile()
	{
		// A null record means none was found or created yet, so a new one is made and linked to
		// the logged-in user.
		if( parseUserProfile == null )
		{
			Debug.Log("Creating new profile");
			LoadingPanel.instance.Show( "Creating profile..." );
			
			parseUserProfile = profileClass.New();
			parseUserProfile.Set( "user", authorizedUser );
			FillParseProfile();
			parseUserProfile.Create();
		}
		else
		{
			// Waits for any request still running on this record before reusing it.
			while (parseUserProfile.isDone == false)
			{
				yield return null;
			}
			
			Debug.Log("Update Profile");
			LoadingPanel.instance.Show( "Updating profile..." );
			
			FillParseProfile();
			parseUserProfile.Update();
		}

		// Both branches wait here for the create or update to finish before hiding the panel.
		while (parseUserProfile.isDone == false)
		{
			yield return null;
		}
		
		LoadingPanel.instance.Hide();
	}
	
	public string firstName
	{
		get { return userProfile.GetString("firstName", string.Empty); }
		set 
		{
			userProfile.SetString("firstName", value);
			profileChanged = true;
		}
	}
	
	public string lastName
	{
		get { return userProfile.GetString("lastName", string.Empty); }
		set 
		{
			userProfile.SetString("lastName", value);
			profileChanged = true;
		}
	}
	
	public string email
	{
		get { return userProfile.GetString("email", string.Empty); }
		set 
		{
			userProfile.SetString("email", value);
			profileChanged = true;
		}
	}
	
	public Gender gender
	{
		// Parses the name the setter stored back into the enum.
		get { return (Gender)Enum.Parse(typeof(Gender), userProfile.GetString("gender", string.Empty)); }
		set 
		{
			Analytics_Android.SetGender(value);
			userProfile.SetString("gender", value.ToString());
			profileChanged = true;
		}
	} 	

	public int age
	{
		get { return userProfile.GetInt("age"); }
		set 
		{
			Analytics_Android.SetAge(value);
			userProfile.SetInt("age", value);
			profileChanged = true;
		}
	} 

	//
	// User Profile
	// 
	public int weight
	{
		get { return userProfile.GetInt("weight"); }
		set 
		{
			userProfile.SetInt("weight", value);
			profileChanged = true;
		}
	} 

	public int height
	{
		get 
		{
			return userProfile.GetInt("height"); 
		}
		set 
		{
			userProfile.SetInt("height", value);
			profileChanged = true;
		}
	}

	/// <summary>
	/// Height is stored as total inches; 70 reads as 5 feet. Setting 6 feet while inches are 10
	/// stores 6 * 12 + 10 = 82.
	/// </summary>
	public int height_feet
	{
		get 
		{
			int h = userProfile.GetInt("height"); 
			return h / 12;
		}
		
		set 
		{
			userProfile.SetInt("height", value * 12 + height_inches);
			profileChanged = true;
		}
	}

	/// <summary>
	/// Gives the inches left over after whole feet, so 70 gives 10. The setter keeps the current
	/// feet: with 5 feet, setting 3 stores 63.
	/// </summary>
	public int height_inches
	{
		get 
		{
			int h = userProfile.GetInt("height"); 
			return h % 12;
		}
		
		set 
		{
			userProfile.SetInt("height", height_feet * 12 + value);
			profileChanged = true;
		}
	}

	
	public FitnessLevel fitnessLevel
	{
		get { return (FitnessLevel)Enum.Parse(typeof(FitnessLevel), userProfile.GetString("fitnessLevel", string.Empty)); }
		set 
		{
			userProfile.SetString("fitnessLevel", value.ToString());
			profileChanged = true;
		}
	} 

	public bool injuredKnee
	{
		get { return userProfile.GetBool("injuredKnee"); }
		set 
		{
			userProfile.SetBool("injuredKnee", value);
			profileChanged = true;
		}
	} 

	public bool injuredShoulder
	{
		get { return userProfile.GetBool("injuredShoulder"); }
		set 
		{
			userProfile.SetBool("injuredShoulder", value);
			profileChanged = true;
		}
	} 

	public bool injuredBack
	{
		get { return userProfile.GetBool("injuredBack"); }
		set 
		{
			userProfile.SetBool("injuredBack", value);
			profileChanged = true;
		}
	} 
	
	public int startingWeight
	{
		get {
			return userProfile.GetInt("startingWeight");
		}
		set { 
			userProfile.SetInt("startingWeight", value);
			// Goal fields raise goalsChanged rather than profileChanged; UpdateProfile treats all
			// three flags the same.
			goalsChanged = true;
		}
	}
	
	public int goalWeight
	{
		get { return userProfile.GetInt("goalWeight"); }
		set { 
			userProfile.SetInt("goalWeight", value);
			goalsChanged = true;
		}
	}
	
	public int workoutsPerWeek
	{
		get { return userProfile.GetInt("workoutsPerWeek"); }
		set { 
			userProfile.SetInt("workoutsPerWeek", value);
			goalsChanged = true;
		}
	}

	public int pushupsAtOneTime
	{
		get { return userProfile.GetInt("pushupsAtOneTime"); }
		set { 
			userProfile.SetInt("pushupsAtOneTime", value);
			goalsChanged = true;
		}
	}
	
	public int timesRun
	{
		get {
			return userProfile.GetInt("timesRun");
		}
		set { 
			userProfile.SetInt("timesRun", value);
			settingsChanged = true;
		}
	}
	
	public string notes
	{
		get { return userProfile.GetString("notes", string.Empty); }
		set 
		{
			userProfile.SetString("notes", value);
			goalsChanged = true;
		}
	} 
	
	public bool trainerVoice
	{
		get { 
			return userProfile.GetBool("trainerVoice");
		}
		set { 
			userProfile.SetBool("trainerVoice", value);
			settingsChanged = true;
		}
	} 
	
	public bool music
	{
		get { 
			Debug.Log("Music is : " + userProfile.GetBool("music") );
			return userProfile.GetBool("music"); 
		}
		set { 
			Debug.Log("Music set to : " + value );
			userProfile.SetBool("music", value);
			// Each change is also logged as an analytics event.
			if ( value == true )
				Analytics_Android.LogEvent("music on");
			else
				Analytics_Android.LogEvent("music off");
			settingsChanged = true;
		}
	} 
	
	public bool exerciseTitles
	{
		get { return userProfile.GetBool("exerciseTitles"); }
		set 
		{
			userProfile.SetBool("exerciseTitles", value);
			settingsChanged = true;
		}
	}  
}

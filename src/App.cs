using UnityEngine;

using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;


public class App
{
	public  static readonly string		Version					= "1.1";
	static private string				LastPlayedVersion		= String.Empty;
	
	public  static int 					AppRun					= 0;
	
	public  static string				DataFolder				= String.Empty;
	
	public  static readonly string		SettingsFileName0		= "settings.xml";
	public  static readonly string		SettingsFileName1		= "set1";
	public  static readonly string		ChecksumFileName1		= "csa1";
	
	public  static readonly int			FreeBerriesAmount		= 5;
	public  static readonly int			FreeFliesAmount			= 8;
	public	static readonly int			FliesConversionRate		= 10;
	
	public	static readonly int			BerriesToUnlockMode4	= 100;
	
	public	static readonly int			MysteryBoxSmallSpendBerries	= 15;
	public	static readonly int			MysteryBoxLargeSpendBerries	= 25;

	// user settings and the rest of serializable data
	[XmlRoot("Settings")]
	public class XSettings
	{
		public string				Warning					= "WARNING! Tampering with the data will result in loss of items and preferences!";
		
		/// <summary>
		/// Checked against the file layout rather than this field: version detection looks at which
		/// files exist.
		/// </summary>
		public int					SettingsVersionCode		= 1;
		public string				LastPlayedVersion		= String.Empty;
		public DateTime				LastPlayedTime			= new DateTime();

		public bool					IntroductionPlayed		= false;
		public bool					Mode4Unlocked			= false;
		public int 					AppRun 					= 0;
		
		public int					FlightNumber			= 0;
		public bool					SoundEnabled			= true;
		
		public int					HiScoreEasy				= 0;
		public int					HiScoreNormal			= 0;
		public int					HiScoreHard				= 0;

		public int					BerriesAmount			= 0;
		public int					FliesAmount				= 0;
		
		public int					BoosterSpeedUpAmount	= 0;
		public int					BoosterMagnetAmount		= 0;
		public int					BoosterShieldAmount		= 0;
		public int					BoosterSurpriseAmount	= 0;
		
		/// <summary>
		/// Fixed length of 10; the loops over startupBonuses assume there are no more than 10
		/// bonuses, or they index past these arrays.
		/// </summary>
		public bool[]				StartupBonusesUnlocked	= new bool[10];
		public bool[]				StartupBonusesClaimed	= new bool[10];
	}
	/// <summary>
	/// Held in memory between saves; everything is copied in and out by collectSettingsData and
	/// applySettingsData.
	/// </summary>
	private static XSettings		Settings				= new XSettings();
	
	
	//
	// Initialize paths
	public static void initializePaths()
	{
		DataFolder = Application.persistentDataPath;
		Dbg.log("DataFolder: " + DataFolder);
	}

	
	//
	// Set defaults
	private static void defaultSettings()
	{
		Dbg.logW("Defaulting settings.");    		
	}
	

	//
	// Called upon first application launch
	private static void firstRun()
	{
		Dbg.logOk("First run.");
	}
	

	//
	// Called when the last played version was different than the current
	private static void newVersion()
	{
		Dbg.logOk("Version updated to: " + Version + " (previous version: " + LastPlayedVersion + ")");
	}
	

	public static void unlockMode4()
	{
		Settings.Mode4Unlocked = true;
		App.saveSettings();
		Dbg.logOk("Mode4 unlocked");
	}

	public static bool mode4Unlocked()
	{
		return Settings.Mode4Unlocked;
	}
	
	public static void setIntroductionPlayed()
	{
		Settings.IntroductionPlayed = true;
	}
	
	public static bool introductionPlayed()
	{
		return Settings.IntroductionPlayed;
	}

	
	//
	// Load and migrate/upgrade settings if necessary
	public static void loadAndMigrateSettings()
	{		
		// Returns 1 if either v1 file exists, 0 for only the v0 XML, -1 for none (first run).
		int version = determineSettingsDataVersion();
		Dbg.logA("Settings data version found: " + version);
		
		switch(version)
		{
			// load & migrate from v0

			case 0:
				loadSettings0();
				// v0 data is applied immediately but not saved here; the next saveSettings writes
				// it in v1 form.
				applySettingsData();
				Dbg.logA("Migrated from settings version 0");
				break;

			// load v1
			
			case 1:
				// On a checksum or read failure this falls back to defaults without calling
				// firstRun.
				loadSettings();
				Dbg.logA("Loaded settings version 1");
				break;
				
			
			// default
			default:
				defaultSettings();
				firstRun();
				break;
		}

		
		// check app version and init anything new if found
		if(LastPlayedVersion != Version) 
		{
			newVersion();
			LastPlayedVersion = Version;
		}


		
		// remove old v0 settings file if any
		string oldSettingsFile = DataFolder + "/" + App.SettingsFileName0;
		if(System.IO.File.Exists(oldSettingsFile))
		{
			System.IO.File.Delete(oldSettingsFile);
			Dbg.log("Old settings file '" + oldSettingsFile + "' was found and deleted.");
		}
	}
	
	
	//
	// Figure out what settings version the data is currently using to see what migrations to apply
	private static int determineSettingsDataVersion()
	{
		// v1 settings detected
		if(File.Exists(DataFolder + "/" + App.SettingsFileName1) || File.Exists(DataFolder + "/" + App.ChecksumFileName1))
			return 1;
		
		// no settings or v0
		if(File.Exists(DataFolder + "/" + App.SettingsFileName0)) 
			return 0; 
		else  
			return -1;
	}
	
	
	private static bool loadSettings0()
	{
		// read and deserialize xml settings file

		StreamReader fileReader = null;
		
		try { fileReader = new System.IO.StreamReader(DataFolder + "/" + App.SettingsFileName0); }
		catch(Exception )
		{
			Dbg.logW("Failed to load settings v0.");    		
			defaultSettings();
			return false;
		}
		
		
		// instantiate a string reader for the xml serializer
		StringReader stringReader = new StringReader(fileReader.ReadToEnd());

		// instantiate an xml reader indirectly, because the deserialize still doesn't work
		// without it, and it throws out useless exceptions
		XmlTextReader xtr = new XmlTextReader(stringReader);
		// No external entities or DTDs are fetched while parsing the settings file.
		xtr.XmlResolver = null;

		// instantiate the XML serializer		
		XmlSerializer xs = new XmlSerializer(typeof(XSettings));
		
		// deserialize the file; a file that does not parse leaves the defaults
		try { Settings = xs.Deserialize(xtr) as XSettings; }
		catch(InvalidOperationException )
		{
			Dbg.logW("Failed to load settings v0.");    		
			defaultSettings();
			return false;
		}
		finally
		{
			xtr.Close();
			stringReader.Close();
			fileReader.Close();
		}
		
		return true;
	}
	
	
	public static void saveSettings()
	{
		// collect non-ui data before saving
		collectSettingsData();

		// save the settings and protect them against underhanded editing
		
		// 1) serialize the settings and save to disk
		XmlSerializer xs = new XmlSerializer(typeof(XSettings));
		StringWriter stringWriter = new StringWriter();
		
		xs.Serialize(stringWriter, Settings);
		
		// get xml
		string xml = stringWriter.ToString();
		
		// 2) obtain a checksum
		uint checksum = generateComplexChecksumAlgorithmA(xml);
		
		// 3) base64-encode xml
		xml = com.crypto.encodeStringBase64(xml);
		
		// 4) save to settings file
		File.WriteAllText(DataFolder + "/" + App.SettingsFileName1, xml);
		
		// 5) save checksum to separate file
		writeChecksumToAFile(checksum, DataFolder + "/" + App.ChecksumFileName1);
		
		Dbg.log("App data saved.");
	}
	
	
	public static bool loadSettings()
	{	
		// load the settings file		
		string xml = String.Empty;
		
		try { xml = System.IO.File.ReadAllText(DataFolder + "/" + App.SettingsFileName1); }
		catch(Exception )
		{
			Dbg.logW("Failed to load settings v1.");    		
			defaultSettings();      		
			return false;
		}

		
		// process and verify data
		
		// decode
		string xmlEncoded = com.crypto.decodeStringBase64(xml);
		
		// calculate checksum of decoded data
		uint checksum = generateComplexChecksumAlgorithmA(xmlEncoded);

		// load checksum from disk
		uint loadedChecksum = loadChecksumFromAFile(DataFolder + "/" + App.ChecksumFileName1);
		
		// compare the checksums
		if(checksum != loadedChecksum)
		{
			Dbg.logErr("Checksum error: read " + loadedChecksum + " should be " + checksum);
			defaultSettings();
			return false;
		}
		
		
		// deserialize
		XmlSerializer xs = new XmlSerializer(typeof(XSettings));	
		TextReader textReader = new StringReader(xmlEncoded);
		
		try
		{
			Settings = xs.Deserialize(textReader) as XSettings;
		}
		finally
		{
			if(textReader != null) textReader.Dispose();
		}
		
		// Only reached when the checksum matched; a failed load leaves the default Settings object
		// unapplied.
		applySettingsData();
		
		return true;
	}
	

	// 
	// Checksum of the settings data (Adler-32), used to detect edited settings files.
	//
	private static uint generateComplexChecksumAlgorithmA(string str)
	{
		return com.crypto.generateAdler32Checksum(str);
	}
	
	
	private static void writeChecksumToAFile(uint checksum, string fileName)
	{
        using (BinaryWriter writer = new BinaryWriter(File.Open(fileName, FileMode.Create)))
        {
            // Writes the 4 raw bytes of the uint, matching ReadUInt32 on load.
            writer.Write(checksum);
        }
	}
	
	
	private static uint loadChecksumFromAFile(string fileName)
	{
		uint checksum = 0;
	
		try
		{
		    using (BinaryReader reader = new BinaryReader(File.Open(fileName, FileMode.Open)))
		    {
		        checksum = reader.ReadUInt32();
		    }
		}
		catch(Exception )
		{
			// Any failure, including a file shorter than 4 bytes, yields 0.
			return 0;
		}
		
		return checksum;
	}


	//
	// Collect data that isn't captured by UI controls
	private static void collectSettingsData()
	{
		Settings.AppRun		= AppRun;
		
		Settings.LastPlayedVersion	= LastPlayedVersion;
		
		Settings.FlightNumber		= GSceneGame.flightNumber();
		
		Settings.HiScoreEasy		= GSceneGame.inst.ModeEasy.HiScore;
		Settings.HiScoreNormal		= GSceneGame.inst.ModeNormal.HiScore;
		Settings.HiScoreHard		= GSceneGame.inst.ModeHard.HiScore;
		
		Settings.SoundEnabled		= GSceneGame.sound.isEnabled();
		
		Settings.BerriesAmount				= GSceneGame.berriesAmount();
		Settings.FliesAmount				= GSceneGame.fliesAmount();
		
		Settings.BoosterSpeedUpAmount		= GSceneGame.boosters.speedUp.amount();
		Settings.BoosterMagnetAmount		= GSceneGame.boosters.magnet.amount();
		Settings.BoosterShieldAmount		= GSceneGame.boosters.shield.amount();
		Settings.BoosterSurpriseAmount		= GSceneGame.boosters.surprise.amount();

		// Assumes startupBonuses has at most 10 entries to fit the fixed-size arrays.
		for(int i = 0; i < GSceneGame.obj.startupBonuses.Length; i++) 
		{ 
			Settings.StartupBonusesUnlocked[i]	= GSceneGame.obj.startupBonuses[i].unlocked();
			Settings.StartupBonusesClaimed[i]	= GSceneGame.obj.startupBonuses[i].claimed();
		}
	}
	
	//
	// Once loaded, apply data to variables
	private static void applySettingsData()
	{
		AppRun = Settings.AppRun;
		
		LastPlayedVersion = Settings.LastPlayedVersion;
		
		GSceneGame.setFlightNumber(Settings.FlightNumber);
		
		GSceneGame.inst.ModeEasy.HiScore = Settings.HiScoreEasy;
		GSceneGame.inst.ModeNormal.HiScore = Settings.HiScoreNormal;
		GSceneGame.inst.ModeHard.HiScore = Settings.HiScoreHard;
		
		GSceneGame.setBerries(Settings.BerriesAmount);
		GSceneGame.setFlies(Settings.FliesAmount);
		
		GSceneGame.boosters.speedUp.set(Settings.BoosterSpeedUpAmount);
		GSceneGame.boosters.magnet.set(Settings.BoosterMagnetAmount);
		GSceneGame.boosters.shield.set(Settings.BoosterShieldAmount);
		GSceneGame.boosters.surprise.set(Settings.BoosterSurpriseAmount);
		
		GSceneGame.sound.enable(Settings.SoundEnabled);
		
		for(int i = 0; i < GSceneGame.obj.startupBonuses.Length; i++) 
		{
			GSceneGame.obj.startupBonuses[i].init(Settings.StartupBonusesUnlocked[i], Settings.StartupBonusesClaimed[i]);
		}
	}

	public static void updateLastPlayedTime()
	{
		// Only updated in memory; persisted on the next saveSettings.
		Settings.LastPlayedTime = DateTime.Now;		
	}

	public static DateTime lastPlayedTime()
	{
		return Settings.LastPlayedTime;
	}
}

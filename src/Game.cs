/*
 * Loads and saves two XML-serialized settings records, build version info and game product info,
 * kept under Resources/Game. The static constructor replaces each default instance with the loaded
 * one before any static member of Game is first used. XmlInfo.Load reads through Resources in play
 * mode, where the extension must be stripped, and reads straight from the asset folder otherwise.
 * Save always writes to that folder. BuildInfo also formats its version numbers as strings.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using System.Xml.Serialization;

	

[AddComponentMenu( "Scripts/Game" )]
public class Game : MonoBehaviour {
	public static BuildInfo BuildInformation = new BuildInfo();
	public static GameInfo GameInformation = new GameInfo();
	
	static Game() {
		Debug.Log ( "Loading game info..." );
		// BuildInformation loads before GameInformation. Load is called on the default object but
		// returns a new deserialized one, which then replaces it.
		BuildInformation = BuildInformation.Load();
		GameInformation = GameInformation.Load();
	}
	
	#region XmlInfo Base Class
	public static string FilePath {
		get { 
			return Application.dataPath + "/Resources/Game/GameInfo.xml";
		}
	}
	public abstract class XmlInfo {
		protected abstract string localPath { get;  }

		public void Save() {
			XmlSerializer serializer = new XmlSerializer( this.GetType() );
			
			// FileMode.Create overwrites an existing file, and GetType gives the runtime type, so
			// subclass fields such as those of GameInfo are written.
			using (var stream = new FileStream( Application.dataPath + "/Resources/Game/" + localPath, FileMode.Create ) ) {
				serializer.Serialize( stream, this );
			}
		}
		
		protected static Game.XmlInfo Load( string thisLocalPath, System.Type thisType ) {
			XmlSerializer serializer = new XmlSerializer( thisType );
			if ( Application.isPlaying ) {
				// remove extension when loading from resources
				string filename = Path.GetFileName( thisLocalPath );
				string filenameSansExtension =  Path.GetFileNameWithoutExtension(thisLocalPath);
				// For Templates/Foo.xml the file name Foo.xml becomes Foo, giving the Resources
				// path Game/Templates/Foo.
				thisLocalPath = thisLocalPath.Replace( filename, filenameSansExtension );
				
				// load from resources
				TextAsset file = Resources.Load( "Game/" + thisLocalPath, typeof(TextAsset) ) as TextAsset;
				string fileText = file.text;
				using ( TextReader stream = new StringReader( fileText ) ) {
					return serializer.Deserialize( stream ) as Game.XmlInfo;
				}
			} else { // currently editing
				// load from path
				using ( var stream = new FileStream( Application.dataPath + "/Resources/Game/" + thisLocalPath, FileMode.Open ) ) {
					return serializer.Deserialize( stream ) as Game.XmlInfo;
				}
			}
		}
		
		public static Game.XmlInfo[] LoadAll( string thisLocalPath, System.Type thisType ) {

			string gameFolder = Application.dataPath + "/Resources/Game/";
			// Only .xml files directly in that subfolder are listed. Each is loaded with the
			// subfolder prefix, so Load resolves it the same way as a single file.
			string[] filenames = Directory.GetFiles(gameFolder + thisLocalPath, "*.xml");
			List<Game.XmlInfo> resultArray = new List<Game.XmlInfo>();
			foreach ( string file in filenames )  {
				resultArray.Add( Load( thisLocalPath + Path.GetFileName(file), thisType ) );
			}

			return resultArray.ToArray();
		}
	}
	#endregion
	
	#region GameInfo
	[XmlRoot("GameInfo")]
	public class GameInfo : XmlInfo {
		#region Serialized Properties
		public enum ProductType {
			Full,
			Lite,
		};

		public ProductType productType;
		public string title = "General Application";
		public string companyName = "Lornedor LLC";
		public string productName = "Application Title";
		public string bundleIdentifier = "com.LorneDorGames.*";
		public string productNameShort = "Application";

		public string flurryKey = string.Empty;
		public string chartboostAppId = string.Empty;
		public string chartboostAppSignature = string.Empty;
		
		public string feedbackUrl = string.Empty;
		public string fullurl = string.Empty;
		#endregion
		
		#region Static Properties
		static public GameInfo[] LoadTemplates() {
			List<GameInfo> resultArray = new List<GameInfo>();
			Game.XmlInfo[] templateArray = XmlInfo.LoadAll( "Templates/", typeof(GameInfo) );
			foreach( Game.XmlInfo info in templateArray ) resultArray.Add( (GameInfo) info );
			
			return resultArray.ToArray();
		}
		
		/// <summary>
		/// Titles come out in the same order as the array, so an index into one matches the other.
		/// </summary>
		static public string[] TemplateNames( GameInfo[] templateArray ) {
			List<string> result = new List<string>();
			foreach( GameInfo info in templateArray ) result.Add( info.title );
			return result.ToArray();
		}
		
		protected override string localPath {
			get {
				return "GameInfo.xml";
			}
		}
		#endregion
		
		#region Methods
		/// <summary>
		/// new hides the inherited static Load. The result is a fresh instance and does not change
		/// this one.
		/// </summary>
		public new GameInfo Load() {
			return (GameInfo) XmlInfo.Load( localPath, typeof(GameInfo) );
		}
		#endregion
	}
	#endregion

	#region BuildInfo
	[XmlRoot("BuildInfo")]
	public class BuildInfo : XmlInfo {
		#region Serialized Properties
		public enum BuildTypes { Development, ReleaseCandidate, Release } 
		public int major = 0;
		public int minor = 0;
		public int build = 0;
		public BuildTypes buildType = BuildTypes.Development;
		public int code = 1;
		#endregion
		
		#region Properties
		protected override string localPath {
			get {
				return "BuildInfo.xml";
			}
		}
		#endregion
		
		#region Methods
		public new BuildInfo Load() {
			return (BuildInfo) XmlInfo.Load( localPath, typeof(BuildInfo) );
		}

		/// <summary>
		/// Development and ReleaseCandidate show three parts after a prefix, while Release drops
		/// the build number. With major 1, minor 2 and build 34 the results are dv 1.002.034, rc
		/// 1.002.034 and v 1.002. PadLeft only pads, so a minor of 1234 stays four digits.
		/// </summary>
		public string VersionDisplay() {
			string result = string.Empty;
			switch( buildType ) {
			case BuildTypes.Development:
				result += "dv ";
				result += major.ToString();
				result += ".";
				result += minor.ToString().PadLeft( 3, '0' );
				result += ".";
				result += build.ToString().PadLeft( 3, '0' );
				break;
			case BuildTypes.ReleaseCandidate:
				result += "rc ";
				result += major.ToString();
				result += ".";
				result += minor.ToString().PadLeft( 3, '0' );
				result += ".";
				result += build.ToString().PadLeft( 3, '0' );
				break;
			case BuildTypes.Release:
				result += "v ";
				result += major.ToString();
				result += ".";
				result += minor.ToString().PadLeft( 3, '0' );
				break;
			}
			
			return result;
		}
		
		/// <summary>
		/// The Development form without its prefix, for example 1.002.034.
		/// </summary>
		public string BundleVersion() {
			string result = string.Empty;
			
			result += major.ToString();
			result += ".";
			result += minor.ToString().PadLeft( 3, '0' );
			result += ".";
			result += build.ToString().PadLeft( 3, '0' );
			
			return result;
		}
		
		/// <summary>
		/// Major and padded minor only, for example 1.002.
		/// </summary>
		public string BundleVersionShort() {
			string result = string.Empty;
			
			result += major.ToString();
			result += ".";
			result += minor.ToString().PadLeft( 3, '0' );
			
			return result;
		}

		#endregion
	}
	#endregion
}

/*
 * Scans camera frames for a QR code on a background thread and reports the first text decoded. One
 * QRScanner component, found or created on demand, owns a Worker that plays a WebCamTexture. Each
 * frame, the main thread copies pixels into the shared buffer when it is empty, and the worker
 * thread decodes that buffer and clears it again, so the two threads take turns through buffer.
 * Once text appears, Update stops the worker, publishes the text on Event_QRFound and destroys its
 * GameObject, so another scan needs a new Begin. The static helpers return defaults while no
 * scanner exists.
 */
using UnityEngine;														// Include needed header files
using System.Threading;
using com.google.zxing;
using com.google.zxing.common;
using com.google.zxing.qrcode;
using ZXing;
using ZXing.QrCode;

[AddComponentMenu("Scripts/QRScanner")]
public class QRScanner : MonoBehaviour												// Create a QRScanner class
{																							
	/// <summary>
	/// When this is nonzero, the next Update replaces the decoded text with a targets path that
	/// ends in this number, then clears it.
	/// </summary>
	public int indexOverride;

	/// <summary>
	/// Cleared in OnDestroy, so the next Singleton access finds or creates a fresh scanner.
	/// </summary>
	private static QRScanner _Singleton							= null;					// Create a private, static variable that will store our singleton in memory
	
	public static Subscription		Event_QRFound				= new Subscription();

	public static QRScanner Singleton																// Create a property to store our local variable in
	{
		get
		{
			// An existing scanner in the scene is preferred; a new GameObject is created only when
			// none is found.
			if (_Singleton == null)
			{
				_Singleton									= FindObjectOfType(typeof(QRScanner)) as QRScanner;		
			}
			if (_Singleton == null)
			{
				_Singleton									= new GameObject("QRScanner").AddComponent<QRScanner>();
			}
			return _Singleton;
		}
	}
	
	/// <summary>
	/// Copied from the worker each frame; it stays empty until a code is decoded or an override is
	/// applied.
	/// </summary>
	public static string Text						= string.Empty;
	
	public static void				Begin			()
	{
		Text										= string.Empty;
		// This goes through Singleton, so Begin creates the scanner if needed.
		Singleton.worker.Begin();
	}
	public static void				End				()
	{
		// This checks the field rather than Singleton, so End never creates a scanner just to stop
		// it.
		if (_Singleton == null)														return;
		Singleton.worker.End();
	}
	public static Texture				Texture			()
	{
		if (_Singleton == null)														return null;
		return										_Singleton.worker.texture;
	}
	public static float				Rotation		()
	{
		if (_Singleton == null)														return 0;
		// The angle the camera feed is rotated by; UI_QRTexture uses it to turn its display.
		return										_Singleton.worker.texture.videoRotationAngle;
	}
	

	public static bool				IsActive		()
	{
		return										_Singleton != null;
	}
	
	
	public Worker worker								= new Worker();


	// Use this for initialization
	void Awake () {
		
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if (worker == null)															return;
		worker.Update();
		

		// worker.text only becomes non-empty after Worker.Update hands over a decode result.
		Text										= worker.text;
		// For example, an override of 5 gives text ending in /targets/5, which
		// Targets.ParseQRForId reads back as 5.
		if (indexOverride != 0) {
			Text 									= "http://scan.example/targets/" + indexOverride;
			
		}
		indexOverride								= 0;
		// Empty text means nothing was found yet, so scanning continues.
		if (Text.Length <= 0)														return;
		// Scanning ends after the first result: the camera stops, the text is published, and the
		// object is destroyed, which also clears _Singleton through OnDestroy.
		worker.End();
		Event_QRFound.Publish						(Text);
		
		Destroy(gameObject);
	}

	void OnGUI							()
	{
		if (worker == null)															return;
	}

	void OnDestroy						()
	{
		// Cleared first, so IsActive reports false from here on.
		_Singleton									= null;
		if (worker == null)															return;
		worker.End();
	}
	
	/// <summary>
	/// Holds the camera texture, the pixel buffer shared with the decode thread, and the decoded
	/// text.
	/// </summary>
	public class Worker
	{
		public WebCamTexture						texture;
		/// <summary>
		/// Null means the decode thread is ready for a new frame; non-null means a frame is waiting
		/// to be decoded.
		/// </summary>
		public Color32[]							buffer;
		public int									width;
		public int									height;
		
		private bool								isActive;
		private bool								isPlaying;
		
		private Thread								thread;
		
		private string								qrText 							= string.Empty;
		private string								_text							= string.Empty;
		/// <summary>
		/// Set only on the iPhone decoding path.
		/// </summary>
		public static string						lastDecodedText					= string.Empty;
		
		public string								text
		{
			get
			{
				return								_text;
			}
			set
			{
				// Assigning the current value is ignored, and any new non-empty value stops the
				// worker.
				if (_text == value)													return;
				_text								= value;
				if (_text.Length <= 0)												return;
				End();
			}
		}
		
		public void			Begin					()
		{
			
			// The text is reset even when the worker is already active, so a restarted scan starts
			// empty.
			_text									= string.Empty;
			qrText									= string.Empty;
			if (isActive)															return;
			
			// Created once and reused on later Begin calls; it asks the first listed camera for
			// screen-sized frames at 20 frames per second.
			if (texture == null)
				texture 							= new WebCamTexture(WebCamTexture.devices[0].name, Screen.width, Screen.height, 20);
			
			if (texture == null)													return;
			
			texture.Play();
			
			Debug.Log								("QR Begin");

			// Set before the thread starts, because Thread_Update loops only while isActive is
			// true.
			isActive								= true;
			
			width 									= texture.width;
			height 									= texture.height;
			
			thread = new Thread						(Thread_Update);
			thread.Start							();
		}
		public void			End						()
		{
			if (isActive == false)													return;
			// Clearing isActive ends the decode loop; the thread is also aborted and dropped.
			isPlaying								= false;
			isActive								= false;
			texture.Stop							();
			thread.Abort							();
			thread									= null;
			
			Debug.Log								("QR End");
		}
		
		public void			DrawGUI					()
		{
			if (isActive == false)													return;
			GUI.DrawTexture							(new Rect(0, 0, Screen.width, Screen.height), texture, ScaleMode.ScaleAndCrop);
		}
		
		/// <summary>
		/// Runs on the main thread. When the decode thread has cleared buffer, it grabs the next
		/// frame and passes on whatever the thread last decoded.
		/// </summary>
		public void			Update					()
		{
			if (isActive == false)													return;
			// Cached here because FindQR, which runs on the worker thread, reads it.
			isPlaying								= texture.isPlaying;

			if (buffer == null)
			{
				buffer							= texture.GetPixels32				();
				width							= texture.width;
				height 							= texture.height;
				
				// The thread writes qrText before it clears buffer, so a decode result arrives
				// together with the next frame grab.
				text							= qrText;
			}
		}

		/// <summary>
		/// Decodes the waiting frame into qrText, and returns early unless the worker is active,
		/// the camera is playing and a frame is waiting.
		/// </summary>
		void				FindQR					()
		{
			if (isActive == false)													return;
			if (isPlaying == false)													return;
			if (buffer == null)														return;
			

			// On iPhone, ZXing.Net's BarcodeReader decodes the Color32 frame directly, with
			// AutoRotate on and TryHarder off.
			if (Application.platform == RuntimePlatform.IPhonePlayer)
			{		
				BarcodeReader							barcodeReader				= new ZXing.BarcodeReader();
				barcodeReader.AutoRotate				= true;
				barcodeReader.TryHarder					= false;
				// Decode returns null when it finds no code; the exception that follows is caught
				// in Thread_Update, which clears buffer so a new frame comes in.
				qrText									= barcodeReader.Decode		(buffer, width, height).Text;
				lastDecodedText							= qrText;
			}
			else
			{
				// On other platforms the frame is flattened to one sbyte per pixel and passed to
				// the older zxing QRCodeReader. Rows are written starting from the last row in
				// buffer, which reverses their order.
				sbyte[]									rawData						= new sbyte[width * height];
				int										indexInArray				= 0;
				for (int										y						= height - 1; y >= 0; y--) 
					for (int									x						= 0; x < width; x++)
						rawData[indexInArray++]					= (sbyte)((buffer[(y * width) + x].r << 16) | (buffer[(y * width) + x].g << 8) | buffer[(y * width) + x].b);
				qrText								= new com.google.zxing.qrcode.QRCodeReader().decode(rawData, width, height).Text;
				Debug.Log							("QRText:" + qrText);
			}
		}
		
		/// <summary>
		/// Decode loop for the worker thread. Each pass tries the waiting frame and then clears
		/// buffer, whether decoding succeeded or threw, so Update can supply the next frame.
		/// </summary>
		public void			Thread_Update						()
		{
			while (isActive == true)
			{
				try
				{
					FindQR								();
					buffer								= null;
					    
				}
				catch
				{
					buffer								= null;
				}
			}
		}
	}
}

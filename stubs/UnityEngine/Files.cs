// Stand-in for the Unity engine (UnityEngine): Debug, attributes, textures, sprites, audio clips, WWW, Application, PlayerPrefs, Screen and Resources.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.Json;
using StbImageSharp;
using StbImageWriteSharp;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the Unity engine classes that the game scripts call, working from the local disk.
	/// Images are decoded and encoded with StbImageSharp, and streaming assets are packed once into
	/// a zip that WWW reads from. PlayerPrefs persist as JSON, and Resources reads images from the
	/// Assets folder. Application.Setup must run before PlayerPrefs or screenshots are used, since
	/// both build their paths from persistentDataPath.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message == null ? "Null" : message.ToString());
		}

		public static void LogError(object message)
		{
			// Errors go to standard output like ordinary messages, while Unity logs them as
			// errors.
			Log(message);
		}

		public static void LogException(Exception exception)
		{
			Console.Out.WriteLine(exception.GetType().Name + ": " + exception.Message);
			if (exception.StackTrace != null)
			{
				Console.Out.WriteLine(exception.StackTrace);
			}
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute
	{
		public Type requiredType;

		public RequireComponent(Type type)
		{
			requiredType = type;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class RangeAttribute : Attribute
	{
		public float min;
		public float max;

		public RangeAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : Attribute
	{
		public string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		Color[] pixels;
		// Whether the pixels as they are now were handed to the graphics card (Apply).
		internal bool uploaded;

		public Texture2D(int width, int height)
		{
			Resize(width, height);
		}

		void Resize(int width, int height)
		{
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
			for (int i = 0; i < pixels.Length; i++)
			{
				pixels[i] = Color.white;
			}
		}

		public Color[] GetPixels()
		{
			return (Color[])pixels.Clone();
		}

		// Row 0 is the bottom row, as in Unity.
		public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
		{
			Color[] block = new Color[blockWidth * blockHeight];
			for (int row = 0; row < blockHeight; row++)
			{
				Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
			}
			return block;
		}

		public void SetPixels(Color[] colors)
		{
			Array.Copy(colors, pixels, colors.Length);
			uploaded = false;
		}

		public void Apply()
		{
			// This only marks the pixels uploaded, while Unity also copies them to the graphics
			// card.
			uploaded = true;
		}

		public byte[] EncodeToJPG()
		{
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WriteJpg(ToBytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream, 75);
			return stream.ToArray();
		}

		public byte[] EncodeToPNG()
		{
			MemoryStream stream = new MemoryStream();
			new ImageWriter().WritePng(ToBytes(), width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
			return stream.ToArray();
		}

		public bool LoadImage(byte[] data)
		{
			ImageResult image;
			try
			{
				image = ImageResult.FromMemory(data, StbImageSharp.ColorComponents.RedGreenBlueAlpha);
			}
			catch (InvalidOperationException)
			{
				return false;
			}
			Resize(image.Width, image.Height);
			for (int row = 0; row < height; row++)
			{
				// Image files start at the top row; Unity's pixels start at the bottom.
				int from = (height - 1 - row) * width * 4;
				for (int column = 0; column < width; column++)
				{
					int i = from + column * 4;
					pixels[row * width + column] = new Color(image.Data[i] / 255f, image.Data[i + 1] / 255f,
						image.Data[i + 2] / 255f, image.Data[i + 3] / 255f);
				}
			}
			uploaded = true;
			return true;
		}

		// The pixels as RGBA bytes, top row first, as image files keep them.
		byte[] ToBytes()
		{
			byte[] bytes = new byte[width * height * 4];
			for (int row = 0; row < height; row++)
			{
				int to = (height - 1 - row) * width * 4;
				for (int column = 0; column < width; column++)
				{
					Color c = pixels[row * width + column];
					int i = to + column * 4;
					bytes[i] = ToByte(c.r);
					bytes[i + 1] = ToByte(c.g);
					bytes[i + 2] = ToByte(c.b);
					bytes[i + 3] = ToByte(c.a);
				}
			}
			return bytes;
		}

		static byte ToByte(float value)
		{
			return (byte)Math.Round(Mathf.Clamp01(value) * 255f);
		}
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public Rect rect { get; private set; }
		public Rect textureRect { get { return rect; } }
		// In pixels from the rect's bottom left corner.

		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
		{
			// The pivot argument is ignored here, while Unity keeps it as the sprite's pivot.
			Sprite sprite = new Sprite();
			sprite.name = texture.name;
			sprite.texture = texture;
			sprite.rect = rect;
			return sprite;
		}
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			// Only the length is kept: channels, stream and sample data are ignored, unlike Unity.
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.length = lengthSamples / (float)frequency;
			return clip;
		}
	}

	// Loads at once: files and entries of a zip archive; there is no network.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return true; } }
		string fileName = "";

		public WWW(string url)
		{
			bytes = new byte[0];
			if (url.StartsWith("file://"))
			{
				string path = url.Substring("file://".Length);
				if (File.Exists(path))
				{
					bytes = File.ReadAllBytes(path);
					fileName = Path.GetFileNameWithoutExtension(path);
				}
				else
				{
					error = "Couldn't open file " + path;
				}
			}
			else if (url.StartsWith("jar:file://") && url.Contains("!/"))
			{
				int bang = url.IndexOf("!/");
				string archive = url.Substring("jar:file://".Length, bang - "jar:file://".Length);
				string entryName = url.Substring(bang + 2);
				if (!File.Exists(archive))
				{
					error = "Couldn't open file " + archive;
					return;
				}
				using (ZipArchive zip = ZipFile.OpenRead(archive))
				{
					ZipArchiveEntry entry = zip.GetEntry(entryName);
					if (entry == null)
					{
						error = "404 Not Found";
						return;
					}
					MemoryStream memory = new MemoryStream();
					using (Stream stream = entry.Open())
					{
						stream.CopyTo(memory);
					}
					bytes = memory.ToArray();
					fileName = Path.GetFileNameWithoutExtension(entryName);
				}
			}
			else
			{
				error = "Cannot resolve destination host";
			}
		}


		public override bool keepWaiting { get { return !isDone; } }

		public void Dispose()
		{
			bytes = new byte[0];
		}

		public Texture2D texture
		{
			get
			{
				Texture2D result = new Texture2D(2, 2);
				if (result.LoadImage(bytes))
				{
					result.name = fileName;
				}
				else
				{
					result = new Texture2D(8, 8);
				}
				return result;
			}
		}
	}

	public class WWWForm
	{
		public Dictionary<string, string> fields = new Dictionary<string, string>();
		public Dictionary<string, byte[]> binaries = new Dictionary<string, byte[]>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}

		public void AddBinaryData(string fieldName, byte[] contents, string fileName)
		{
			// The file name is dropped, while Unity sends it with the data.
			binaries[fieldName] = contents;
		}
	}

	public enum RuntimePlatform
	{
		OSXPlayer,
		IPhonePlayer,
		Android
	}

	public static class Application
	{
		internal static string assetsFolder = Path.Combine(AppContext.BaseDirectory, "Assets");

		public static string persistentDataPath { get; private set; }

		/// <summary>
		/// This is always Android here, while Unity reports the platform that is actually running.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// The game's package: the streaming assets under assets/ in a zip, as in an Android package.
		public static string dataPath
		{
			get
			{
				// The zip is built from Assets/StreamingAssets only when game.apk is missing, so
				// later changes there are not seen until the file is deleted; Unity creates no
				// file here.
				string package = Path.Combine(AppContext.BaseDirectory, "game.apk");
				if (!File.Exists(package))
				{
					string streamingAssets = Path.Combine(assetsFolder, "StreamingAssets");
					using (ZipArchive zip = ZipFile.Open(package, ZipArchiveMode.Create))
					{
						foreach (string file in Directory.GetFiles(streamingAssets, "*", SearchOption.AllDirectories))
						{
							string entryName = "assets/" + Path.GetRelativePath(streamingAssets, file).Replace('\\', '/');
							zip.CreateEntryFromFile(file, entryName);
						}
					}
				}
				return package;
			}
		}

		public static string streamingAssetsPath { get { return "jar:file://" + dataPath + "!/assets"; } }

		// There is no renderer: the screenshot is a blank picture of the screen's size.
		public static void CaptureScreenshot(string filename)
		{
			Texture2D screen = new Texture2D(Screen.width, Screen.height);
			File.WriteAllBytes(Path.Combine(persistentDataPath, filename), screen.EncodeToPNG());
		}

		internal static void Setup(string dataFolder)
		{
			Directory.CreateDirectory(dataFolder);
			persistentDataPath = dataFolder;
			PlayerPrefs.Load();
		}
	}

	public static class PlayerPrefs
	{
		class Stored
		{
			public Dictionary<string, int> ints { get; set; }
			public Dictionary<string, string> strings { get; set; }
		}

		static Stored stored = new Stored { ints = new Dictionary<string, int>(), strings = new Dictionary<string, string>() };

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "prefs.json"); } }

		internal static void Load()
		{
			if (File.Exists(FilePath))
			{
				stored = JsonSerializer.Deserialize<Stored>(File.ReadAllText(FilePath));
			}
			else
			{
				stored = new Stored { ints = new Dictionary<string, int>(), strings = new Dictionary<string, string>() };
			}
		}

		static void Save()
		{
			// Every Set writes the file at once, while Unity writes on PlayerPrefs.Save or on
			// quitting.
			File.WriteAllText(FilePath, JsonSerializer.Serialize(stored));
		}

		public static void SetInt(string key, int value)
		{
			stored.strings.Remove(key);
			stored.ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			stored.ints.Remove(key);
			stored.strings[key] = value;
			Save();
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return stored.ints.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return stored.strings.TryGetValue(key, out value) ? value : defaultValue;
		}
	}

	public static class Screen
	{
		/// <summary>
		/// This is a fixed portrait size, while Unity reports the real screen.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;

		static Screen()
		{
			Engine.Resetting += () => sleepTimeout = SleepTimeout.SystemSetting;
		}
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Resources
	{
		static Dictionary<string, Texture2D> textures = new Dictionary<string, Texture2D>();
		static Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

		static Resources()
		{
			Engine.Resetting += () =>
			{
				textures.Clear();
				sprites.Clear();
			};
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static T Load<T>(string path) where T : Object
		{
			return Load(path, typeof(T)) as T;
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance == null ? typeof(Object) : systemTypeInstance;
			if (type == typeof(Object) || type == typeof(GameObject))
			{
				GameObject prefab = Engine.FindPrefab(path);
				if (prefab != null)
				{
					return prefab;
				}
			}
			if (type == typeof(Sprite))
			{
				Sprite sprite;
				if (!sprites.TryGetValue(path, out sprite))
				{
					Texture2D texture = LoadTexture(path);
					if (texture == null)
					{
						return null;
					}
					sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
					sprites[path] = sprite;
				}
				return sprite;
			}
			if (type.IsAssignableFrom(typeof(Texture2D)))
			{
				return LoadTexture(path);
			}
			return null;
		}

		// An image under Assets/Resources, named after its file.
		static Texture2D LoadTexture(string path)
		{
			Texture2D texture;
			if (textures.TryGetValue(path, out texture))
			{
				return texture;
			}
			string file = Path.Combine(Application.assetsFolder, "Resources", path + ".png");
			if (!File.Exists(file))
			{
				file = Path.Combine(Application.assetsFolder, "Resources", path + ".jpg");
			}
			if (!File.Exists(file))
			{
				return null;
			}
			texture = new Texture2D(2, 2);
			texture.LoadImage(File.ReadAllBytes(file));
			texture.name = Path.GetFileNameWithoutExtension(file);
			textures[path] = texture;
			return texture;
		}
	}
}

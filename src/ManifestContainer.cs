using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's manifest: store bundle id, name and link used when sharing, and the picture quiz
/// settings (multiple: the right name goes on a random side; timer: seconds per picture).
/// </summary>
public class ManifestData
{
	public string bundleId;
	public string gameName;
	public string linkGame;
	public bool multiple;
	public float timer;
}

/// <summary>
/// Reads the manifest from a JSON text asset under Resources, e.g. Resources/Manifest.txt:
/// {"manifestData": {"bundleId": "...", ...}}.
/// </summary>
public class ManifestContainer
{
	public ManifestData manifestData;

	public static ManifestContainer LoadFromResource(string path)
	{
		TextAsset data = Resources.Load(path, typeof(TextAsset)) as TextAsset;
		return JsonSerializer.Deserialize<ManifestContainer>(data.text, new JsonSerializerOptions { IncludeFields = true });
	}
}

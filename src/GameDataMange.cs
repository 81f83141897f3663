using UnityEngine;
using System.IO;
using LitJson;

/// <summary>
/// 存档管理: keeps the player's record (gameData) in a JSON file under
/// Application.persistentDataPath. Load reads it (a new record when there is none yet), Save
/// writes it.
/// </summary>
public class GameDataMange : MonoBehaviour {

	public GameData gameData;
	private string filename = "gamedata.json";

	string GetPath()
	{
		return Application.persistentDataPath + "/" + filename;
	}

	public void Load()
	{
		string path = GetPath();
		if (File.Exists(path))
		{
			gameData = JsonMapper.ToObject<GameData>(File.ReadAllText(path));
		}
		else
		{
			gameData = new GameData();
		}
	}

	public void Save()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllText(GetPath(), JsonMapper.ToJson(gameData));
	}
}

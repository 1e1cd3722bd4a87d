/*
 * Xunit tests load the UserMap editor scene and check the grid held in UserLevelMap.userMap. They
 * cover how the grid is drawn as tiles, edited by clicks with the chosen tool, saved to
 * PlayerPrefs as a string, cleared, played and written to and read from level files. Cell value 6
 * is the undestroy item in every test, and a cell's tile is named by its two indices.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;

public class MapEditorTests : World
{
	[Fact]
	public void Start_draws_the_saved_grid_and_saves_it()
	{
		UserLevelMap.userMap[1, 1] = 6;
		Load("UserMap");
		// The grid is 11 by 27, the size ConvertMatrix is given below, which makes 297 cells; one
		// fewer background tile is counted when one cell holds an item.
		Assert.Equal(296, Object.FindObjectsOfType<Transform>().Count(t => t.tag == "background"));
		Assert.Equal(1, Count("undestroy 1 1"));
		Assert.Equal(new Vector3(-8.5f, 7.5f), Tile("undestroy 1 1"));
		// Start saves the grid under "UserMap" in the string form ConverIntMatrixToString
		// produces.
		Assert.Equal(Singleton.Instance().ConverIntMatrixToString(UserLevelMap.userMap), PlayerPrefs.GetString("UserMap"));
	}

	[Fact]
	public void Undestroy_tool_places_and_clear_tool_erases_items()
	{
		Load("UserMap");
		Scenes.Click(Tile("background 2 4"));
		// With no tool chosen, a click changes nothing.
		Assert.Equal(0, UserLevelMap.userMap[2, 4]);

		Scenes.Press("Button Undestroy");
		Scenes.Click(Tile("background 2 4"));
		Assert.Equal(6, UserLevelMap.userMap[2, 4]);
		Assert.Equal(1, Count("undestroy 2 4"));

		Scenes.Press("Button Clear");
		// Clear is used by clicking the item's own tile: the object goes, the cell returns to 0
		// and the saved string is rewritten without a 6.
		Scenes.Click(Tile("undestroy 2 4"));
		Assert.Equal(0, UserLevelMap.userMap[2, 4]);
		Assert.Equal(0, Count("undestroy 2 4"));
		Assert.DoesNotContain("6", PlayerPrefs.GetString("UserMap"));
	}

	[Fact]
	public void ClearMap_empties_the_grid_and_ViewMap_plays_it()
	{
		UserLevelMap.userMap[0, 0] = UserLevelMap.userMap[5, 7] = 6;
		Load("UserMap");
		Scenes.Press("Button ClearMap");
		Assert.Empty(GameObject.FindGameObjectsWithTag("itemmap"));
		Assert.DoesNotContain(6, UserLevelMap.userMap.Cast<int>());

		UserLevelMap.userMap[5, 7] = 6;
		Scenes.Press("Button View");
		// View loads the game on the next frame with the edited grid, drawing the item at 5 7 and
		// background tiles on empty cells.
		Engine.Frame();
		Assert.NotNull(GameObject.Find("GameMananger"));
		Assert.Equal(1, Count("undestroy 5 7"));
		Assert.Equal(1, Count("background 0 0"));
	}

	[Fact]
	public void Level_files_are_created_written_and_read_back()
	{
		UserLevelMap.userMap[3, 9] = 6;
		Load("UserMap");
		Scenes.Press("Button Create");
		Assert.True(GameObject.Find("PopUp").activeSelf);
		Find<UnityEngine.UI.InputField>("Input Level").text = "7";
		Scenes.Press("Button OK");
		// OK with a number creates an empty levelN.txt under LevelData and closes the popup.
		string path = Application.dataPath + "/LevelData/level7.txt";
		Assert.Equal("", File.ReadAllText(path));
		Assert.Null(GameObject.Find("PopUp"));

		Scenes.Press("Button Write");
		Scenes.Press("Button Read");
		// Write stores the grid as 11 lines and Read logs the file's text; parsing that log and
		// reshaping it to 11 by 27 gives back userMap.
		Assert.Equal(11, File.ReadAllLines(path).Length);
		Assert.Equal(File.ReadAllText(path), Debug.logs.Last());
		int[] cells = Singleton.Instance().ConverStringToIntArray(Debug.logs.Last());
		Assert.Equal(UserLevelMap.userMap, Singleton.Instance().ConvertMatrix(cells, 11, 27));

		Scenes.Press("Button Create");
		Find<UnityEngine.UI.InputField>("Input Level").text = "abc";
		Scenes.Press("Button OK");
		// A level that is not a number logs a FormatException and creates no file, so besides
		// level1 to level3 only level7 exists.
		Assert.StartsWith("FormatException", Debug.logs.Last());
		Assert.Equal(new[] { "level1.txt", "level2.txt", "level3.txt", "level7.txt" },
			Directory.GetFiles(Application.dataPath + "/LevelData").Select(Path.GetFileName).OrderBy(n => n));
	}
}

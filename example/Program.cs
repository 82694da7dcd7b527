// Plays the engine's part for the boot scene, which is not shipped: builds the boot object with
// Game_Common and every manager, applies their saved inspector values from Boot.json, runs a few
// frames and prints the scene that Game_Common asks for. PlayerPrefs are kept between runs.
using System;
using System.IO;
using UnityEngine;

PlayerLoop.LoadObject("Game_Common", File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Boot.json")));
PlayerLoop.Step(3);

PlayerEquipManager.SelectedLevel theLevel = PlayerEquipManager.instance.PlayerSelectedLevel;
Console.WriteLine("Selected: stage " + theLevel.StageIndex + ", level " + theLevel.LevelIndex + ", " + theLevel.Difficulty);
Console.WriteLine("Scene asked for: " + Application.loadedLevelName);

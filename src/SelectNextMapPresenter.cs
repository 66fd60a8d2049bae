/*
 * Shows a vote on which map to play next: each candidate card shows a name and lights as many
 * voice toggles as its vote count, while the presenter tracks the local player's single vote. The
 * caller sets names first, then pushes vote counts, routes clicks through OnPlayerSelect, and at
 * the end calls Finished and FinallyDetectWinMap to colour the card with most votes. Cards are
 * filled from index 0 upward, and an active card means a card in use, so the winner scan stops at
 * the first inactive card.
 */
using I2.Loc;
using System;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class SelectCandidateMapPresenter : MonoBehaviour {
	
	private int mapId;
	public Text mapName;
	public Toggle[] voices;
	public Color winColor;
	
	private Image image;
	private int count;

	private Color defaultColor;
	
	private void Awake () {
		image = GetComponent<Image> ();

		foreach (var voice in voices) {
			// Toggles only display the count, so the player can't switch them directly.
			voice.interactable = false;
		}

		defaultColor = image.color;
	}

	private void OnEnable () {
		// Re-enabling clears the votes and the win colour, so a reused card starts blank.
		VoiceCount = 0;
		image.color = defaultColor;
	}

	public void SetMap (string mapName, int mapId) {
		this.mapName.text = mapName;
		this.mapId = mapId;
	}

	public int VoiceCount {
		get {
			return count;
		}
		
		set {
			count = value;
			
			// With 4 toggles and value 2, toggles 0 and 1 turn on and 2 and 3 turn off; values
			// above the toggle count light all toggles.
			for (int i = 0; i < voices.Length; i++) {
				if (i < value) {
					voices[i].isOn = true;
				}
				else {
					voices[i].isOn = false;
				}
			}
		}
	}

	public int MapId {
		get {
			return mapId;
		}
	}

	public string MapName {
		get {
			return mapName.text;
		}
	}

	public void Win () {
		image.color = winColor;
	}
}

public class SelectNextMapPresenter : MonoBehaviour {
	public Text titleText;
	public SelectCandidateMapPresenter[] maps;

	private bool finished;
	private SelectCandidateMapPresenter winMap;

	private int winMapId;
	private int playerVoice;

	public event Action<int> OnPlayerSelectEvent;

	private void Awake () {
		if (maps.Length == 0) {
			Debug.LogError ("Invalid maps count, expected more than 0");
		}
	}

	private void OnEnable () {
		foreach (var map in maps) {
			map.gameObject.SetActive (false);
		}

		// -1 means the local player has not voted yet.
		playerVoice = -1;
		finished = false;
		winMap = null;
		winMapId = 0;
	}

	public void SetMapNames (int[] mapIds, string[] mapNames) {
		// Loops over mapNames, so mapIds must be at least as long; names beyond the card count are
		// logged and skipped.
		for (int i = 0; i < mapNames.Length; i++) {
			if (maps.Length > i) {
				maps[i].SetMap (mapNames[i], mapIds[i]);
				maps[i].gameObject.SetActive (true);
			}
			else {
				Debug.Log ("Invalid argument, mapNames can't more than " + maps.Length);
			}
		}
	}

	/**
	 * Устанавливает количество голосов за карты
	 */
	public void SetVoices (int[] mapVoices, int playerVoice) {
		// On an index past the last card it returns at once, so playerVoice is not updated.
		for (int i = 0; i < mapVoices.Length; i++) {
			if( i >= maps.Length) {
				Debug.Log ("Invalid map index");
				return;
			}

			maps[i].VoiceCount = mapVoices[i];
		}

		this.playerVoice = playerVoice;
	}

	public bool IsNamesInitialized () {
		// True once SetMapNames has activated the first card.
		return maps[0].gameObject.activeSelf;
	}
	
	public void OnPlayerSelect (int mapIndex) {
		if (finished) {
			return;
		}
		
		// Moves the vote by taking one off the previous choice first; picking the same card again
		// leaves its count unchanged. playerVoice is a card index, not a map id.
		if (playerVoice >= 0) {
			maps[playerVoice].VoiceCount -= 1;
		}
		
		playerVoice = mapIndex;
		maps[mapIndex].VoiceCount += 1;

		if (OnPlayerSelectEvent != null) {
			OnPlayerSelectEvent (mapIndex);
		}
	}
	
	public void Finished () {
		finished = true;
		SetTimeLeft (0f);
	}

	public bool IsFinished () {
		return finished;
	}

	public bool WinMapExists () {
		return winMap != null;
	}

	public int GetWinMapId () {
		return winMapId;
	}

	public string FinallyDetectWinMap () {
		// Starting at int.MinValue lets a card with zero votes still win, and the strict > keeps
		// the first of tied cards: counts 2, 3, 3 pick the second card.
		int winVoices = int.MinValue;
		winMapId = int.MinValue;
		
		// next step - chose first map with highest count of voices
		foreach (var map in maps) {
			if (!map.gameObject.activeSelf) {
				break;
			}

			if (map.VoiceCount > winVoices) {
				winVoices = map.VoiceCount;
				winMapId = map.MapId;
				winMap = map;
			}
		}

		// Reached only when no card is active; falls back to the first card with id 0.
		if (winMap == null) {
			winMap = maps[0];
			winMapId = 0;
			
			Debug.Log ("WTF???, invalid get win map id");
		}

		winMap.Win ();
		return winMap.MapName;
	}
	
	public void SetTimeLeft (float time) {
		// The cast truncates, so 4.7 seconds shows as 4.
		titleText.text = ScriptLocalization.GameController.SelectNextMap + " " + (int)time;
	}
}

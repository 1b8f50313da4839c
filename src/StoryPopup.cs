using UnityEngine;

/// <summary>
/// Story popup of a world (prefabs StoryPopup1..5 carry the story texts); its button closes it and calls back
/// (PopupManager.SetInfoOneButton, empty texts keep the story).
/// </summary>
public class StoryPopup : OneButtonPopup
{
}

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's sound events on top of the Fabric audio middleware. Here the sound output is a device that
/// logs what it plays and keeps the volume of each sound type. It lives on the persistent ApplicationLauncher object.
/// </summary>
public class FabricManagerExt : MonoBehaviour
{
	public enum SoundType
	{
		music,
		sfx,
	}

	public enum SoundEvent
	{
		bp_tz_color,
		bp_tz_deletion,
		bp_tz_firebomb,
		bp_tz_stall,
		cr_tz_level01,
		cr_tz_level02,
		cr_tz_level03,
		cr_tz_level04,
		cr_tz_level05,
		mus_tz_game,
		pc_tz_batchdelete,
		pc_tz_crush,
		pc_tz_debugg,
		pc_tz_firepunch,
		pc_tz_growth,
		pc_tz_levelup,
		pc_tz_meditate,
		pc_tz_monkeystrike,
		pc_tz_quakestomp,
		pc_tz_teleport,
		pi_tz_fall_many,
		pi_tz_firefly,
		pi_tz_swap,
		pi_tz_swap_invalid,
		stng_tz_level_start,
		ui_tz_Pcard_active,
		ui_tz_clic,
		ui_tz_hack,
		ui_tz_hint,
		ui_tz_path01,
		ui_tz_path02,
		ui_tz_popup_in,
		ui_tz_popup_out,
		ui_tz_power_ready,
		ui_tz_powerdrain,
		ui_tz_score_tally,
		ui_tz_star,
		ui_tz_timer01,
		ui_tz_timer02,
	}

	private static FabricManagerExt m_Instance;
	public static FabricManagerExt Instance
	{
		get { return m_Instance; }
	}

	private float[] m_Volumes = { 1f, 1f };
	// Object of each event that was asked for (its timeline parameters)
	private Dictionary<SoundEvent, GameObject> m_AudioObjects = new Dictionary<SoundEvent, GameObject>();

	#region methods
	private void Awake()
	{
		m_Instance = this;
	}

	private void OnDestroy()
	{
		if (m_Instance == this)
		{
			m_Instance = null;
		}
	}

	public void PlaySFX_2D(SoundEvent i_Event)
	{
		Output("play", i_Event);
	}

	public void StopSFX_2D(SoundEvent i_Event)
	{
		Output("stop", i_Event);
	}

	/// <summary>
	/// Plays the stinger, then the music it leads to.
	/// </summary>
	public void PlayStinger(SoundEvent i_Stinger, SoundEvent i_Music)
	{
		Output("play", i_Stinger);
		Output("play", i_Music);
	}

	public void AjustVolumeByType(SoundType i_Type, float i_Volume, bool i_Immediate)
	{
		m_Volumes[(int)i_Type] = Mathf.Clamp01(i_Volume);
		Debug.Log("[Sound] volume " + i_Type + " " + m_Volumes[(int)i_Type]);
	}

	public GameObject GetAudioGameObject(SoundEvent i_Event)
	{
		GameObject l_Object;
		if (!m_AudioObjects.TryGetValue(i_Event, out l_Object) || l_Object == null)
		{
			l_Object = new GameObject(i_Event.ToString());
			l_Object.transform.parent = transform;
			l_Object.AddComponent<Fabric.TimelineComponent.TimelineParameter>();
			m_AudioObjects[i_Event] = l_Object;
		}
		return l_Object;
	}

	private void Output(string i_Action, SoundEvent i_Event)
	{
		SoundType l_Type = i_Event.ToString().StartsWith("mus_") ? SoundType.music : SoundType.sfx;
		Debug.Log("[Sound] " + i_Action + " " + i_Event + " (" + l_Type + " " + m_Volumes[(int)l_Type] + ")");
	}
	#endregion
}

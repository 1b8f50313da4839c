/*
 * Holds one board tile's color, power, position and firefly state, and animates it through a
 * shared tween component. Moves are queued: MoveToPlace adds a target, MoveNextPlace tweens to the
 * head of the queue, and OnMoveComplete removes it and continues. Each tween is bracketed by
 * NotifyTileBeginMove and NotifyTileEndMove on GameBoardManager. A power effect object (m_FXRef)
 * and a firefly object are taken from pools and returned there when the tile changes, is destroyed
 * or is pooled itself. OnPool undoes all per-tile state so a reused tile starts clean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
////////////////////////////////////////////////////////////////////////////////
/// The info that will be filled on each tile.
/// then we store them on the board so we can have the info on a click event.
////////////////////////////////////////////////////////////////////////////////
public class TileInfo : AbstractPoolObject
{
	/// <summary>
	/// Keys into m_HashMoves. Fall and Swipe are position tweens; Selected and Destroy are scale
	/// tweens. Idle has no entry, so using it would fail the dictionary lookup in MoveNextPlace.
	/// </summary>
	public enum MoveType // Curves setup
	{
		Fall = 0,
		Swipe = 1,
		Idle = 2,
		Selected = 3,
		Destroy = 4,
	}
	public enum TileColor
	{
		Blue = 0,
		Red = 1,
		Green = 2,
		Yellow = 3,
		Purple = 4,
		/// <summary>
		/// Count sits between the real colors and NoColor, so code that loops from 0 up to Count
		/// covers exactly the five playable colors.
		/// </summary>
		Count = 5, // not a real color ,this is actually the count of the enums
		NoColor = 6,
	}

	public TileColor m_Color;
	public TileBoost.TilePower m_Power = TileBoost.TilePower.None;
	public int m_Position;
	
	public bool m_GotFirefly = false;
	public int m_FireflyPower;
	
	// Tweening
	private Dictionary<MoveType, Hashtable> m_HashMoves = new Dictionary<MoveType, Hashtable>();
	/// <summary>
	/// Paired with m_MoveTypeTo by index. Both are added to together and removed at index 0
	/// together, so entry 0 is always the move in progress.
	/// </summary>
	private List<int> m_PlacesToMove = new List<int>();
    private bool m_IsMoving;
    private List<MoveType> m_MoveTypeTo = new List<MoveType>();
	public DravatroCurves.Vector3Curves m_FallCurve;
	public float m_FallValue;
	public DravatroCurves.Vector3Curves m_SwipeCurve;
	public float m_SwipeValue;
	public DravatroCurves.Vector3Curves m_SelectedCurve;
	public float m_SelectedValue;
	public DravatroCurves.Vector3Curves m_DestroyedCurve;
	public float m_DestroyedValue;

	// for anim
	private Vector3 m_InitialPos;

	public PackedSprite m_PackedSprite;
	public StyleSheet m_StyleSheet;
	public ControlTween m_Tween;

	GameObject m_FXRef;
	public Transform m_FireflyTransform;

	/// <summary>
	/// The curve and speed/time fields are read here, so their inspector values must be set before
	/// Awake. Changing them at runtime does not affect tweens already built.
	/// </summary>
	private void Awake()
	{
		Callback callback = new Callback(OnMoveComplete); // the callback is the same for all tweens

		m_HashMoves.Add(MoveType.Fall, ValnorexTween.Hash(
			"position", Vector3.zero,
			"speed", m_FallValue,
			"easetype", ValnorexTween.EaseType.linear,
			"oncomplete", callback,
			"usecurves", true,
			"curve0", m_FallCurve.x,
			"curve1", m_FallCurve.y,
			"curve2", m_FallCurve.z
			));
		m_HashMoves.Add(MoveType.Swipe, ValnorexTween.Hash(
			"position", Vector3.zero,
			"speed", m_SwipeValue,
			"easetype", ValnorexTween.EaseType.linear,
			"oncomplete", callback,
			"usecurves", true,
			"curve0", m_SwipeCurve.x,
			"curve1", m_SwipeCurve.y,
			"curve2", m_SwipeCurve.z
			));

		// Destroy gets its own callback so it ends by pooling the tile instead of going on to the
		// next queued move.
		callback = new Callback(OnDestroyComplete);
		m_HashMoves.Add(MoveType.Destroy, ValnorexTween.Hash(
			"scale", Vector3.zero,
			"time", m_DestroyedValue,
			"easetype", ValnorexTween.EaseType.easeOutBounce,
			"oncomplete", callback,
			"usecurves", true,
			"curve0", m_DestroyedCurve.x,
			"curve1", m_DestroyedCurve.y,
			"curve2", m_DestroyedCurve.z
			));
		// There is no oncomplete, so a Selected tween does not touch the move queue.
		m_HashMoves.Add(MoveType.Selected, ValnorexTween.Hash(
            "scale", Vector3.zero,
			"time", m_SelectedValue,
            "easetype", ValnorexTween.EaseType.easeOutBounce,
			"usecurves", true,	
			"curve0", m_SelectedCurve.x,
			"curve1", m_SelectedCurve.y,
			"curve2", m_SelectedCurve.z
            ));
	}

	/// <summary>
	/// Runs when the tile goes back to the pool. ClearFirefly, called here, also sends the firefly
	/// achievement notification if a firefly is still attached.
	/// </summary>
	public override void OnPool()
	{
		GameBoardManager.Instance.OnPlayerEnabled -= this.FireflyLock;
		StopPressAnim();
		ClearFirefly();
		m_Power = TileBoost.TilePower.None;
		m_GotFirefly = false;

		if (m_FXRef != null)
		{
			m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
			m_FXRef.GetComponent<StyleSheet>().enabled = false;
			// The effect is taken off the StyleSheet child list and disabled before pooling, so
			// the reused effect is no longer laid out with this tile. The same four steps are
			// repeated wherever m_FXRef is released.
			PoolManager.Instance.PoolObject(m_FXRef);
			m_FXRef = null;
		}
	}

	public override void OnUnpool()
	{ }
	
	/// <summary>
	/// Width is set back to 10.5 every frame, so the 10 set in SetInfo only holds until the next
	/// Update.
	/// </summary>
	private void Update()
	{
		m_StyleSheet.width = 10.5f;
		m_StyleSheet.SetStyleSheet();
	}

	/// <summary>
	/// Prepares a tile for a cell. The power is cleared before ChangeColor so no power effect is
	/// recreated, and any effect left over is returned to the pool.
	/// </summary>
	public void SetInfo(int i_position, TileColor i_Color, Camera i_Camera)
	{
		m_Power = TileBoost.TilePower.None;
		ChangeColor(i_Color);
		m_StyleSheet.SetCameraRecursivly(i_Camera);
		m_Position = i_position;
		m_GotFirefly = false;

		if (m_FXRef != null)
		{
			m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
			m_FXRef.GetComponent<StyleSheet>().enabled = false;
			PoolManager.Instance.PoolObject(m_FXRef);
			m_FXRef = null;
		}
		
		m_StyleSheet.width = 10f;
		m_StyleSheet.SetStyleSheet();
	}
	
	public void ChangeColor(TileColor i_NewColor)
	{
		m_Color = i_NewColor;
		// The sprite animation name joins color and power, for example "Red_None" or
		// "Blue_FireBomb".
		m_PackedSprite.PlayAnim(m_Color.ToString() + "_" + m_Power.ToString());

		if (m_FXRef != null)
		{
			m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
			m_FXRef.GetComponent<StyleSheet>().enabled = false;
			PoolManager.Instance.PoolObject(m_FXRef);
			m_FXRef = null;
		}
		// A powered tile rebuilds its effect through BoostTile, because the StallGem effect
		// depends on the color.
		if (m_Power != TileBoost.TilePower.None) BoostTile(m_Power);

	}
	
	public void BoostTile(TileBoost.TilePower i_Power)
	{
        // If m_GotFirefly is set, the power and its effect are skipped completely. ClearFirefly
        // below still runs either way.
        if (!m_GotFirefly)
        {
            if (m_FXRef != null)
            {
                m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
                m_FXRef.GetComponent<StyleSheet>().enabled = false;
                PoolManager.Instance.PoolObject(m_FXRef);
                m_FXRef = null;
            }

            m_Power = i_Power;
            m_PackedSprite.PlayAnim(m_Color + "_" + m_Power);

            // Only these four powers create an effect. The lines after the switch use m_FXRef, so
            // any other value, None included, leaves it null there.
            switch (m_Power)
            {
                case TileBoost.TilePower.ColorMagnet:
                    m_FXRef = FXManager.Instance.ShowMagnet(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition));
                    break;
                case TileBoost.TilePower.DeletionChip:
                    m_FXRef = FXManager.Instance.ShowDeletion(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition));
                    break;
                case TileBoost.TilePower.FireBomb:
                    m_FXRef = FXManager.Instance.ShowBomb(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition));
                    break;
                case TileBoost.TilePower.StallGem:

                    m_FXRef = FXManager.Instance.ShowStallGem(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition), m_Color);
                    break;
            }

            // The effect is parented to the sprite so it moves and scales with the tile, and it
            // gets the tile's camera.
            m_FXRef.transform.parent = m_PackedSprite.gameObject.transform;
            m_FXRef.GetComponent<StyleSheet>().enabled = true;
            m_FXRef.GetComponent<StyleSheet>().SetCameraRecursivly(m_StyleSheet.oCamera);


        }
		ClearFirefly();

	}
	
	public void ChangeToFirefly()
	{
		if (m_FXRef != null)
		{
			m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
			m_FXRef.GetComponent<StyleSheet>().enabled = false;
			PoolManager.Instance.PoolObject(m_FXRef);
			m_FXRef = null;
		}
		// From now on every OnPlayerEnabled calls FireflyLock, until the firefly evolves or
		// ClearFirefly removes the handler.
		GameBoardManager.Instance.OnPlayerEnabled += this.FireflyLock;

		m_FireflyTransform = PoolManager.Instance.GetObjectForType("Firefly", false).transform;	
		m_FireflyTransform.parent = this.transform;
		m_FireflyTransform.localPosition = new Vector3(0,0,-2);
		m_FireflyTransform.localRotation = Quaternion.identity;
		// The firefly sits 2 units in front of the tile at 0.8 scale. The main sprite stays
		// active; ClearFirefly re-activates it anyway.
		m_FireflyTransform.localScale = new Vector3(0.8f,0.8f,1);
		
		m_FireflyTransform.GetComponent<PackedSprite>().PlayAnim(m_Color.ToString());
		m_FireflyTransform.GetComponent<StyleSheet>().SetCameraRecursivly(m_StyleSheet.oCamera);
		m_FireflyTransform.GetComponent<FireFly>().m_FXFirefly_Legs.GetComponent<PackedSprite>().PlayAnim(0);
		m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.gameObject.SetActive(false);

		// Counts successful moves since the firefly appeared; FireflyLock compares it with the
		// board's FireflyPower.
		m_FireflyPower = 0;

		GameObject fxFirefly = FXManager.Instance.ShowFireflyAppear(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition));
		fxFirefly.GetComponent<Animation>().Play("fxFireflyAppear");

		GameBoardManager.Instance.m_Avatar.PlayAnimSad();

	}

	public void FireflyLock(bool i_LastMoveWorked)
	{
		if (i_LastMoveWorked)
		{
			m_FireflyPower++;
			// Evolves on the first successful move that takes the count above FireflyPower. For
			// example, with FireflyPower 3 that is the fourth successful move. Failed moves do not
			// count.
			if (m_FireflyPower > GameBoardManager.Instance.FireflyPower && m_FireflyTransform != null)
			{
				// Unsubscribing first makes the lock and evolve effect happen only once per
				// firefly.
				GameBoardManager.Instance.OnPlayerEnabled -= this.FireflyLock;
				GameBoardManager.Instance.LockGrid(m_Position);

				m_FireflyTransform.GetComponent<PackedSprite>().PlayAnim(m_Color.ToString());
				m_FireflyTransform.GetComponent<FireFly>().m_FXFirefly_Legs.GetComponent<PackedSprite>().StopAnim();
				m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.gameObject.SetActive(true);

				// The spark color follows the tile color. NoColor and Count keep whatever color
				// the spark already had.
				if (m_Color == TileColor.Blue)
				{
					m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.startColor = new Color(0,0.3f,1,1);
				} else if (m_Color == TileColor.Green)
				{
					m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.startColor = new Color(0.2f,1,0,1);
				} else if (m_Color == TileColor.Purple)
				{
					m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.startColor = new Color(1,0,0.7f,1);
				} else if (m_Color == TileColor.Red)
				{
					m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.startColor = new Color(1,0,0,1);
				} else if (m_Color == TileColor.Yellow)
				{
					m_FireflyTransform.GetComponent<FireFly>().m_FXSpark.startColor = new Color(1,0.9f,0,1);
				}
				FXManager.Instance.ShowFireflyEvolved(GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZFXPosition),GameBoardManager.Instance.GetTileColor(m_Position));

			}

		}

	}

	public void ClearFirefly()
	{
		if (m_FireflyTransform != null)
		{
			// Reported each time a firefly is removed, whether by a boost, by destruction or by
			// pooling.
			QuantityBasedStruct achievementStruct = new QuantityBasedStruct(
                AchievementConfig.ITEM.FIREFLY, 1,
                0);
            AchievementManager.Instance.Notify(AchievementConfig.TYPE.QUANTITY_BASED,
                AchievementConfig.GROUP.TEST, achievementStruct);
			
			GameBoardManager.Instance.OnPlayerEnabled -= this.FireflyLock;

			PoolManager.Instance.PoolObject(m_FireflyTransform.gameObject);
			m_FireflyTransform = null;
		}
		// The main sprite is re-activated on every call, even when there was no firefly.
		m_PackedSprite.gameObject.SetActive(true);

	}
	/////////////////////////////////////////////////////////////////////////
	/// Moving methods
	/////////////////////////////////////////////////////////////////////////
	public void MoveToPlace(int i_position, MoveType i_Type)
	{
		// The queue entry is added and the board told before the move starts, so the board sees
		// the tile as busy at once.
		m_PlacesToMove.Add(i_position);
		m_MoveTypeTo.Add(i_Type);
	    GameBoardManager.Instance.NotifyTileBeginMove(i_position);
		if (m_IsMoving)
		{
            // If a tween is already running, the current entry is dropped now instead of waiting.
            // For example, moving to 12 then asked for 20, the queue [12, 20] becomes [20], the
            // end of 12 is reported, and the tween to 20 starts.
            OnMoveComplete();// bad move
        }
        else
        {
            MoveNextPlace();
        }
	}
	
	private void MoveNextPlace()
	{
		StopPressAnim();
		// m_Position changes when the tween starts, not when it ends, so during a move it already
		// holds the target cell.
		m_IsMoving = true;
        m_Position = m_PlacesToMove[0];
		Hashtable hash = m_HashMoves[m_MoveTypeTo[0]];
        hash["position"] = GameBoardManager.Instance.GetTilePosition(m_Position, GameBoardManager.ZTilePosition);
		m_Tween.MoveTo(gameObject, hash);

	}
	
	private void OnMoveComplete()
	{
		m_PlacesToMove.RemoveAt(0);
        m_MoveTypeTo.RemoveAt(0);
        // Reports the cell just reached. MoveNextPlace, called next, moves m_Position on to the
        // following target.
        GameBoardManager.Instance.NotifyTileEndMove(m_Position);
		if (m_PlacesToMove.Count > 0)
		{
            MoveNextPlace();
		}
		else
		{
			m_IsMoving = false;
		}
    }

	/////////////////////////////////////////////////////////////////////////
	/// Destroy methods
	/////////////////////////////////////////////////////////////////////////
	public void PlayDestroy()
	{
		// The firefly sound plays only for a tile carrying a firefly.
		if (m_FireflyTransform != null)
			FabricManagerExt.Instance.PlaySFX_2D(FabricManagerExt.SoundEvent.pi_tz_firefly);


		if (m_FXRef != null)
		{
			m_StyleSheet.RemoveChildFromList(m_FXRef.GetComponent<StyleSheet>());
			m_FXRef.GetComponent<StyleSheet>().enabled = false;
			PoolManager.Instance.PoolObject(m_FXRef);
			m_FXRef = null;
		}

		StopPressAnim();
		GameBoardManager.Instance.NotifyTileBeginMove(m_Position);
		// Scale and move tweens are separate. The destroy tween's callback pools the whole tile,
		// which runs OnPool.
		m_Tween.ScaleTo(gameObject, m_HashMoves[MoveType.Destroy]); // scale ids diferent then move ids
	}

	/// <summary>
	/// Every PlayDestroy must be followed by this call so the board's begin and end notifications
	/// stay paired.
	/// </summary>
	private void OnDestroyComplete()
	{
		GameBoardManager.Instance.NotifyTileEndMove(m_Position);
		PoolManager.Instance.PoolObject(this.gameObject);
	}
	/////////////////////////////////////////////////////////////////////////
	/// Animations
	/////////////////////////////////////////////////////////////////////////
	public void ShowHint()
	{
		// Any press animation is reset first so the 45 degree punch starts from the rest rotation.
		StopPressAnim();
		m_Tween.PunchRotation(gameObject, new Vector3(0, 0, 45), 2f);
	}

	public void PlayPressAnim()
	{
		StopPressAnim();
		Vector3 newPos = transform.position;
		// While pressed, the tile is brought 10 units toward the camera so it draws above its
		// neighbors. StopPressAnim sets z back to 0.
		newPos.z -= 10;
		transform.position = newPos;
		// Only the longer rotation punch (1.2 s) has a callback, so the tile snaps back after both
		// punches have finished.
		Callback callback = new Callback(OnTweenComplete);
		m_Tween.PunchScale(this.gameObject, ValnorexTween.Hash(
			"amount", new Vector3(1.15f, 1.15f, 1f),
			"time", 0.8f)
			);
		m_Tween.PunchRotation(this.gameObject, ValnorexTween.Hash(
			"amount", new Vector3(0, 0, 25),
			"time", 1.2f,
			"oncomplete", callback)
			
			);
	}

	/// <summary>
	/// Stops every tween on the tile and resets z, scale and rotation. Move and destroy start by
	/// calling it, so a tween never starts from a pressed or hinted pose.
	/// </summary>
	public void StopPressAnim()
	{
		Vector3 newPos = transform.position;
		newPos.z = 0;
		transform.position = newPos;
		ControlTweenAbstract.Stop(gameObject);
		transform.localScale = Vector3.one;
		transform.rotation = Quaternion.identity;
	}

	public void OnTweenComplete()
	{
		// Snaps to the board position of m_Position at z 0.
		transform.position = GameBoardManager.Instance.GetTilePosition(m_Position, 0);
	}
}
/// <summary>
/// Gives each tile color a one-letter suffix.
/// </summary>
public static class TileInfoExtention
{
	public static string GetExtention(this TileInfo.TileColor i_Color)
	{
		string extentionValue;
		switch (i_Color)
		{
			case TileInfo.TileColor.Blue:
				extentionValue = "_B";
				break;
			case TileInfo.TileColor.Green:
				extentionValue = "_G";
				break;
			case TileInfo.TileColor.Purple:
				extentionValue = "_P";
				break;
			case TileInfo.TileColor.Red:
				extentionValue = "_R";
				break;
			case TileInfo.TileColor.Yellow:
				extentionValue = "_Y";
				break;
			// NoColor and any value without its own case, Count included, get the same "_Y" suffix
			// as Yellow.
			case TileInfo.TileColor.NoColor:
				extentionValue = "_Y";
				break;
			default:
				extentionValue = "_Y";
				break;
		}
		return extentionValue;
	}
}

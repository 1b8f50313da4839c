/*
 * Plays configurable "in" and "out" animations on a menu object by handing move, scale and color
 * tween settings to a ControlTween component. Each nested settings class turns its inspector
 * values into a tween hashtable and can attach a completion callback. PlayIn and PlayOut count how
 * many tweens they start, and OnMoveDone decrements that count so the caller's callback runs when
 * it reaches zero. Awake caches the ControlTween and StyleSheet components, so it must run before
 * either Play method.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(ControlTween))]
public class MenuTween : MonoBehaviourDravatro
{
    [System.Serializable]
    public class MoveToHash
    {
        /// <summary>
        /// Margins are stored as percentages and divided by 100 before being passed to
        /// StyleSheet.GetButtonPosWithMargin, so 25 becomes 0.25.
        /// </summary>
        public float m_FromTopMargin;
        public float m_FromLeftMargin;
        public float m_FromDepth;

        public float m_ToTopMargin;
        public float m_ToLeftMargin;
        public float m_ToDepth;

        public DravatroCurves.Vector3Curves m_Curve;
        public float m_Duration;
        public float m_Delay;

        /// <summary>
        /// The depth passed on is the stored depth plus 10. For example, a depth of 0 passes 10.
        /// </summary>
        public Vector3 GetInitialPosition(StyleSheet i_Sheet)
        {
            return StyleSheet.GetButtonPosWithMargin(i_Sheet.oCamera, i_Sheet.DisplayPosition, m_FromDepth + 10f, m_FromLeftMargin / 100f, 0, 0, m_FromTopMargin / 100f);
        }
        public Hashtable GenerateHash(StyleSheet i_Sheet, Callback i_CallbackOnDone)
        {
            Hashtable l_InitHash = ValnorexTween.Hash(
               "position", StyleSheet.GetButtonPosWithMargin(i_Sheet.oCamera, i_Sheet.DisplayPosition, m_ToDepth + 10f, m_ToLeftMargin / 100f, 0, 0, m_ToTopMargin / 100f),
               "time", m_Duration, "delay", m_Delay, "easetype", ValnorexTween.EaseType.linear,
               "usecurves", true,
                "curve0", m_Curve.x,
                "curve1", m_Curve.y,
                "curve2", m_Curve.z
           );
            // The oncomplete entry is only added for a non-null callback, so a null callback gives
            // a hash with no completion entry.
            if (i_CallbackOnDone != null)
                l_InitHash.Add("oncomplete", i_CallbackOnDone);
            return l_InitHash;
        }
    }

    [System.Serializable]
    public class ScaleToHash
    {
        /// <summary>
        /// Only PlayIn applies m_BeginScale. GenerateHash uses only the final scale, so PlayOut
        /// scales from whatever scale the object already has.
        /// </summary>
        public Vector3 m_BeginScale;
        public Vector3 m_FinalScale;
        public DravatroCurves.Vector3Curves m_Curve;
        public float m_Duration;
        public float m_Delay;

        public Hashtable GenerateHash(Callback i_CallbackOnDone)
        {
            Hashtable l_InitHash = ValnorexTween.Hash(
               "scale", m_FinalScale,
               "time", m_Duration, "delay", m_Delay, "easetype", ValnorexTween.EaseType.linear,
               "usecurves", true,
                "curve0", m_Curve.x,
                "curve1", m_Curve.y,
                "curve2", m_Curve.z
           );
            if (i_CallbackOnDone != null)
                l_InitHash.Add("oncomplete", i_CallbackOnDone);
            return l_InitHash;
        }
    }

    [System.Serializable]
    public class ColorToHash
    {
        public Color m_BeginColor;
        public Color m_FinalColor;
        /// <summary>
        /// Names the material color property. It is used as the tween's namedcolorvalue, and by
        /// PlayIn when it sets the starting color directly.
        /// </summary>
        public string m_ShaderColor;
        public DravatroCurves.ColorCurves m_Curve;
        public float m_Duration;
        public float m_Delay;

        public Hashtable GenerateHash(Callback i_CallbackOnDone)
        {
            Hashtable l_InitHash = ValnorexTween.Hash(
               "color", m_FinalColor,
               "time", m_Duration, "delay", m_Delay, "namedcolorvalue", m_ShaderColor, "easetype", ValnorexTween.EaseType.linear,
               "includechildren", false,
               "usecurves", true,
                "curve0", m_Curve.r,
                "curve1", m_Curve.g,
                "curve2", m_Curve.b,
                "curve3", m_Curve.a
           );
            if (i_CallbackOnDone != null)
                l_InitHash.Add("oncomplete", i_CallbackOnDone);
            return l_InitHash;
        }
    }

    [System.Serializable]
    public class Movement
    {
        public bool m_MoveEnable;
        public MoveToHash m_Move;
        public bool m_ScaleEnable;
        public ScaleToHash m_Scale;
        public bool m_ColorEnable;
        public ColorToHash m_Color;
    }
    private ControlTween m_ControlTween;
    private StyleSheet m_StyleSheet;
    /// <summary>
    /// The in and out movements are configured separately. A disabled part in either one is neither
    /// started nor counted.
    /// </summary>
    public Movement m_MovementIn;
    public Movement m_MovementOut;

    private System.Action m_CallbackOnDone;
    /// <summary>
    /// Holds the number of started tweens not yet reported done. PlayIn, PlayOut and OnMoveDone all
    /// share it.
    /// </summary>
    private int m_MoveToDo;

    void Awake()
    {
        m_ControlTween = GetComponent<ControlTween>();
        m_StyleSheet = GetComponent<StyleSheet>();
    }

    public void PlayIn(System.Action i_CallbackOnDone)
    {
        // Each play replaces the stored callback and resets the count before any tween starts.
        m_CallbackOnDone = i_CallbackOnDone;
        m_MoveToDo = 0;
        if (m_MovementIn.m_MoveEnable)
        {
            ++m_MoveToDo;
            // The start state is set before each tween, so the in animation begins from the
            // configured values. PlayOut skips this step and starts from the object's current
            // state.
            transform.position = m_MovementIn.m_Move.GetInitialPosition(m_StyleSheet);
            m_ControlTween.MoveTo(gameObject,
                m_MovementIn.m_Move.GenerateHash(m_StyleSheet, OnMoveDone));
        }
        if (m_MovementIn.m_ScaleEnable)
        {
            ++m_MoveToDo;
            transform.localScale = m_MovementIn.m_Scale.m_BeginScale;
            m_ControlTween.ScaleTo(gameObject, m_MovementIn.m_Scale.GenerateHash(OnMoveDone));
        }
        if (m_MovementIn.m_ColorEnable)
        {
            ++m_MoveToDo;
            renderer.material.SetColor(m_MovementIn.m_Color.m_ShaderColor, m_MovementIn.m_Color.m_BeginColor);
            m_ControlTween.ColorTo(gameObject, m_MovementIn.m_Color.GenerateHash(OnMoveDone));
        }
        // If no part is enabled, OnMoveDone is called directly. The count drops to -1, which is at
        // or below zero, so the callback runs at once.
        if (m_MoveToDo == 0)
            OnMoveDone();


    }

    public void PlayOut(System.Action i_CallbackOnDone)
    {
        m_CallbackOnDone = i_CallbackOnDone;
        m_MoveToDo = 0;
        if (m_MovementOut.m_MoveEnable)
        {
            ++m_MoveToDo;
            m_ControlTween.MoveTo(gameObject,
                m_MovementOut.m_Move.GenerateHash(m_StyleSheet, OnMoveDone));
        }
        if (m_MovementOut.m_ScaleEnable)
        {
            ++m_MoveToDo;
            m_ControlTween.ScaleTo(gameObject, m_MovementOut.m_Scale.GenerateHash(OnMoveDone));
        }
        if (m_MovementOut.m_ColorEnable)
        {
            ++m_MoveToDo;
            m_ControlTween.ColorTo(gameObject, m_MovementOut.m_Color.GenerateHash(OnMoveDone));
        }
        if (m_MoveToDo == 0)
            OnMoveDone();

    }

    void OnMoveDone()
    {
        // For example, with three tweens started the count is 3. Completions take it to 2, 1 and
        // then 0, and only the third completion runs the callback.
        if ((--m_MoveToDo) <= 0)
        {
            if (m_CallbackOnDone != null)
                m_CallbackOnDone();
            // Resetting to 0 undoes the drop to -1 that happens when no tween was started.
            m_MoveToDo = 0;
        }
    }
}

/*
 * Plays a looping idle clip on a low layer and blends a looping hit clip over the upper body on a
 * higher layer. Two on-screen sliders then change the weights of both states live, and Update logs
 * the hit state's weight every frame.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour
{
    public enum states
    { 
        init,
        PlayingIdle,
        playingTakeingGun,
        playingHoldingGun,
        playingPutBackGun,
    }

    private states currentStates;

    private bool buttonClicked;

    public Transform UpHalfBody;

    private AnimationState normalState;
    private AnimationState addState;

    private FlexibleRealTimeRegulator m_TimeRegulator = new FlexibleRealTimeRegulator();

    void Start()
    {
        // 不需要this，因为省略
        string animationName = AnimationType.horseRideIdle01.ToString();
        // Layer -1 sits below the hit clip's layer 10. The higher layer takes its weight first,
        // and the idle fills whatever weight is left.
        animation[animationName].layer = -1;
        animation[animationName].wrapMode = WrapMode.Loop;
        animation.Play(animationName);
        addState = animation[animationName];

        animationName = AnimationType.beHit.ToString();
        normalState = animation[animationName];
        normalState.layer = 10;
        normalState.wrapMode = WrapMode.Loop;
        // Limits the hit clip to UpHalfBody and its child bones, so the lower body keeps playing
        // only the idle.
        normalState.AddMixingTransform(UpHalfBody);
        normalState.weight = 0.55f;
        normalState.enabled = true;
        normalState.blendMode = AnimationBlendMode.Blend;
        animation.CrossFade(animationName);
    }

    void Update()
    {
        Debug.Log(normalState.weight.ToString());
    }

    void OnGUI()
    {
        GUILayout.BeginHorizontal();

        // Arguments 1 then 0 put the maximum at the top of the slider. The returned value is
        // written straight back, so dragging changes the blend on the next frame.
        normalState.weight = GUILayout.VerticalSlider(normalState.weight, 1, 0);
        addState.weight = GUILayout.VerticalSlider(addState.weight, 1, 0);

        GUILayout.EndHorizontal();
    }
}

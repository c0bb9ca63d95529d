/*
 * Animates a mission panel's entrance. Init records the spawn type and, for some types, adds
 * animation components that start at once. Pop adds nothing, and SlideFromLeft, SlideFromRight and
 * SlideDownAndFadeOut have no case, so they also spawn without animation.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public enum SpawnTypeEnum
    {
        Pop,
        SlideDown,
        SlideFromLeft,
        SlideFromRight,
        ScaleDown,
        SlideDownAndFadeIn,
        SlideDownAndFadeOut
    }

    public SpawnTypeEnum SpawnType;

    void Awake()
    {
    }

    public void Init(SpawnTypeEnum spawnType)
    {
        SpawnType = spawnType;
        switch (SpawnType)
        {
            case SpawnTypeEnum.Pop:
                break;
            case SpawnTypeEnum.ScaleDown:
                // The scale and fade components both start here, so the panel shrinks and fades at
                // the same time.
                gameObject.AddComponent<ScaleComponent>().Init(10f, 1f, 0.7f).Run();
                gameObject.AddComponent<FadeComponent>().Init(true, 0.25f).Run();
                break;
            case SpawnTypeEnum.SlideDown:
                gameObject.AddComponent<SlideFromTopComponent>().Init(true, 1).Run();
                break;
            case SpawnTypeEnum.SlideDownAndFadeIn:
                // The move and the fade are each started with Run, so the slide and the fade play
                // together.
                gameObject.AddComponent<MoveComponent>().Init(0, -0.08f, 1).Run();
                gameObject.AddComponent<FadeComponent>().Init(true, 1).Run();
                break;
        }
    }

    public void Run()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

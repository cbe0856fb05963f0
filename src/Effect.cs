using UnityEngine;

/// <summary>
/// Short visual effects at a robot: 0 entering or leaving a lab, 2/3 earn normal/big, 4/5 interview
/// fail/success, 6/7 study normal/big. An effect sits at the scene root, never under Scene/Npc, and
/// removes itself after GameConfig.Effect.Time[type].
/// </summary>
public static class Effect {

    public static void PlayEffect(Transform target, int type)
    {
        PlayEffect2(target, type);
    }

    // Returns the effect with the children "img" (SpriteRenderer) and "img/txt" (TextMesh) for the caller to fill.
    public static GameObject PlayEffect2(Transform target, int type)
    {
        GameObject effect = new GameObject("effect" + type);
        effect.transform.position = target.position;
        GameObject img = new GameObject("img");
        img.transform.SetParent(effect.transform, false);
        img.AddComponent<SpriteRenderer>();
        GameObject txt = new GameObject("txt");
        txt.transform.SetParent(img.transform, false);
        txt.AddComponent<TextMesh>();
        effect.AddComponent<Destroy>().DestroySelf(GameConfig.Effect.Time[type]);
        return effect;
    }
}

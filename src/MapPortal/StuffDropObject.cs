using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/Stuff drop object")]
public class StuffDropObject : LootObject
{
    private bool clicked;

    public void startObject(string stuffObjectId)
    {
        base.StartCoroutine(this.startObjectCor(stuffObjectId));
    }

    private IEnumerator startObjectCor(string stuffObjectId)
    {
        base.name += Guid.NewGuid().ToString();
        PlayerStuffAPI.addItem(stuffObjectId, 1);
        LocalSaver.save();
        SpriteBase spriteBase = base.GetComponent<SpriteBase>();
        spriteBase.setMaxSize(70f);
        float width = spriteBase.width;
        float height = spriteBase.height;
        BoxCollider collider = base.GetComponent<BoxCollider>();
        if (!collider)
        {
            collider = base.gameObject.AddComponent<BoxCollider>();
        }
        collider.size = new Vector3(width * 2f, height * 2f, 0f);
        Extensions.SafeTapReceiver(this).SetTapHandler(new TapAction(onTouch));
        dropAnimation(base.transform.localPosition, 0.4f);
        yield return new WaitForSeconds(0.4f);
        yield return new WaitForSeconds(5f);
        applyMoving();
    }

    private void dropAnimation(Vector3 startPosition, float time)
    {
        if (!base.animation)
        {
            base.gameObject.AddComponent<Animation>();
        }
        AnimationClip clip = base.animation.GetClip("Drop");
        if (clip)
        {
            base.animation.RemoveClip(clip);
        }
        Vector3 randomInRange2d = Utility.GetRandomInRange2d(-100f, 100f);
        Vector3 vector = startPosition + randomInRange2d;
        Vector3 vector2 = new Vector3((startPosition.x + vector.x) * 0.5f, Mathf.Max(startPosition.y, vector.y) + 100f, startPosition.z);
        Keyframe[] keys = new Keyframe[]
        {
            new Keyframe(0f, startPosition.x),
            new Keyframe(time * 0.5f, vector2.x),
            new Keyframe(time, vector.x)
        };
        Keyframe[] keys2 = new Keyframe[]
        {
            new Keyframe(0f, startPosition.y),
            new Keyframe(time * 0.5f, vector2.y),
            new Keyframe(time, vector.y)
        };
        Keyframe[] keys3 = new Keyframe[]
        {
            new Keyframe(0f, startPosition.z),
            new Keyframe(time * 0.5f, vector2.z),
            new Keyframe(time, vector.z)
        };
        Keyframe[] keys4 = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.x),
            new Keyframe(time * 0.5f, base.transform.localScale.x * 1.5f),
            new Keyframe(time, base.transform.localScale.x)
        };
        Keyframe[] keys5 = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.y),
            new Keyframe(time * 0.5f, base.transform.localScale.y * 1.5f),
            new Keyframe(time, base.transform.localScale.y)
        };
        Keyframe[] keys6 = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.z),
            new Keyframe(time * 0.5f, base.transform.localScale.z),
            new Keyframe(time, base.transform.localScale.z)
        };
        AnimationClip animationClip = new AnimationClip();
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", new AnimationCurve(keys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", new AnimationCurve(keys2));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", new AnimationCurve(keys3));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", new AnimationCurve(keys4));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.y", new AnimationCurve(keys5));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", new AnimationCurve(keys6));
        base.animation.AddClip(animationClip, "Drop");
        base.animation.Play("Drop");
    }

    private void onTouch(Vector2 position)
    {
        if (!this.clicked && Utility.MCObjName(position) == base.name && Utility.gm == GameMode.Common)
        {
            this.applyMoving();
        }
    }

    private void applyMoving()
    {
        if (!this.clicked)
        {
            this.clicked = true;
            SoundController.Instance.PlayEffect1Sound();
            Vector3 silverViewPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
            silverViewPosition = new Vector3(silverViewPosition.x, silverViewPosition.y, base.transform.position.z);
            AnimationController.Instance.ScaleAndMoveTo(base.transform, Vector3.one * 0.05f, silverViewPosition, 1f, delegate
            {
                UnityEngine.Object.Destroy(base.gameObject);
            });
        }
    }

    public override void CollectLoot()
    {
        this.applyMoving();
    }
}

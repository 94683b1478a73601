/*
 * A dropped loot item. startObject grants one unit of the given stuff and saves at once, then
 * sizes the sprite and tap collider. It plays a generated arc animation to a point offset by
 * Utility.GetRandomInRange2d and, after 5.4 s, flies to the HUD silver view and destroys itself. A
 * tap or CollectLoot triggers the same fly-away earlier, and the clicked flag makes it run once.
 */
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
        // The GUID suffix gives each drop a unique name, so the name match in onTouch picks this
        // instance and not another drop from the same prefab.
        base.name += Guid.NewGuid().ToString();
        // The item is granted before any animation, so it counts even if the drop is never tapped.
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
        // The collider is twice the sprite's width and height after the 70 size cap, with zero
        // depth.
        collider.size = new Vector3(width * 2f, height * 2f, 0f);
        this.SafeTapReceiver().SetTapHandler(onTouch);
        dropAnimation(base.transform.localPosition, 0.4f);
        // The first 0.4 s matches the drop animation length; the further 5 s is how long the drop
        // waits before collecting itself.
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
        // An existing Drop clip is removed so the new one, with fresh random keys, replaces it.
        AnimationClip clip = base.animation.GetClip("Drop");
        if (clip)
        {
            base.animation.RemoveClip(clip);
        }
        Vector3 randomOffset = Utility.GetRandomInRange2d(-100f, 100f);
        Vector3 endPosition = startPosition + randomOffset;
        // The apex sits halfway along x and 100 above the higher end. For example, start x,y (0,0)
        // with offset x,y (60,-40) gives end (60,-40) and apex (30,100).
        Vector3 topPosition = new Vector3((startPosition.x + endPosition.x) * 0.5f, Mathf.Max(startPosition.y, endPosition.y) + 100f, startPosition.z);
        Keyframe[] xKeys = new Keyframe[]
        {
            new Keyframe(0f, startPosition.x),
            new Keyframe(time * 0.5f, topPosition.x),
            new Keyframe(time, endPosition.x)
        };
        Keyframe[] yKeys = new Keyframe[]
        {
            new Keyframe(0f, startPosition.y),
            new Keyframe(time * 0.5f, topPosition.y),
            new Keyframe(time, endPosition.y)
        };
        Keyframe[] zKeys = new Keyframe[]
        {
            new Keyframe(0f, startPosition.z),
            new Keyframe(time * 0.5f, topPosition.z),
            new Keyframe(time, endPosition.z)
        };
        // X and Y scale grow to 1.5 times at the midpoint and return; Z scale stays constant.
        Keyframe[] scaleXKeys = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.x),
            new Keyframe(time * 0.5f, base.transform.localScale.x * 1.5f),
            new Keyframe(time, base.transform.localScale.x)
        };
        Keyframe[] scaleYKeys = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.y),
            new Keyframe(time * 0.5f, base.transform.localScale.y * 1.5f),
            new Keyframe(time, base.transform.localScale.y)
        };
        Keyframe[] scaleZKeys = new Keyframe[]
        {
            new Keyframe(0f, base.transform.localScale.z),
            new Keyframe(time * 0.5f, base.transform.localScale.z),
            new Keyframe(time, base.transform.localScale.z)
        };
        AnimationClip animationClip = new AnimationClip();
        // An empty path binds each curve to this object's own Transform.
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", new AnimationCurve(xKeys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", new AnimationCurve(yKeys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", new AnimationCurve(zKeys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", new AnimationCurve(scaleXKeys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.y", new AnimationCurve(scaleYKeys));
        animationClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", new AnimationCurve(scaleZKeys));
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
            // Keeps its own z while moving to the silver view position, shrinks to 0.05 scale, and
            // is destroyed when the move completes.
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

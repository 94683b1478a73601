/*
 * Spawns reward pickups and a few particle effects as scene objects, then starts their fly-out
 * animations. EmitEffect maps each CollectionEffect value to a fixed mix of silver, gold, energy,
 * bonus and collection items, emitting them either at once or through a coroutine that spaces the
 * spawns 0.1 or 0.2 s apart. Most spawners follow the same steps: load a prefab from Resources
 * under Items/, instantiate it, append a GUID to its name, give it a BoxCollider twice the
 * sprite's size, attach a behaviour component, then hand the object to AnimationController with a
 * callback that starts that component. The positional money, gold, experience and energy emitters
 * instead pass MoveAndScaleBySequence a three-keyframe path from GetAnimPositions, GetAnimScales
 * and GetAnimTimes, with the landing point clamped by SetInBounds. Prefabs for money, experience,
 * energy and the tool and search effects are cached in fields after their first load.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Framework;
using UnityEngine;

/// <summary>
/// The timed effects and the batch emitters run as coroutines on this component, so deactivating or
/// destroying its GameObject stops a sequence part-way and its remaining pickups are never spawned.
/// </summary>
public class EffectsController : Singleton<EffectsController> {
    private const string SILVER_PATH = "Items/SILVER";
    private const string SILVERBIG_PATH = "Items/SILVERBIG";

    /// <summary>
    /// Clamping box for the landing point built in GetAnimPositions: x is held to -330..400 and y
    /// to -150..250, so a target of (450, 300) becomes (400, 250).
    /// </summary>
    private const float yMinDiapason = -150f;
    private const float yMaxDiapason = 250f;
    private const float xMinDiapason = -330f;
    private const float xMaxDiapason = 400f;

    private GameObject silverPrefab;
    private GameObject silverBigPrefab;
    /// <summary>
    /// Each of these prefab fields is null until its Emit method first runs and is reused
    /// afterwards, so Resources.Load happens once per prefab.
    /// </summary>
    private GameObject moneyPrefabUniversal;
    private GameObject expPrefabUniversal;
    private GameObject energyPrefabUniversal;
    private GameObject toolsEffect1Prefab;
    private GameObject searchObjectFoundedParticles;

    //random position
    private float xmin = -400f,
        xmax = 400f,
        ymin = -300f,
        ymax = 300f,
        zValue = -2f;

    /// <summary>
    /// Values 1 to 16 and 100 to 109 start a coroutine whose spawns are spread over time. The cases
    /// in between spawn every listed item in the same frame. An enum value with no case falls
    /// through the switch and emits nothing. A new timed effect needs both a case here and its own
    /// coroutine.
    /// </summary>
    public void EmitEffect(CollectionEffect effect) {
        switch (effect) {
            case CollectionEffect.Effect1:
                StartCoroutine(c_effect001());
                break;
            case CollectionEffect.Effect2:
                StartCoroutine(c_effect002());
                break;
            case CollectionEffect.Effect3:
                StartCoroutine(c_effect003());
                break;
            case CollectionEffect.Effect4:
                StartCoroutine(c_effect004());
                break;
            case CollectionEffect.Effect5:
                StartCoroutine(c_effect005());
                break;
            case CollectionEffect.Effect6:
                StartCoroutine(c_effect006());
                break;
            case CollectionEffect.Effect7:
                StartCoroutine(c_effect007());
                break;
            case CollectionEffect.Effect8:
                StartCoroutine(c_effect008());
                break;
            case CollectionEffect.Effect9:
                StartCoroutine(c_effect009());
                break;
            case CollectionEffect.Effect10:
                StartCoroutine(c_effect010());
                break;
            case CollectionEffect.Effect11:
                StartCoroutine(c_effect011());
                break;
            case CollectionEffect.Effect12:
                StartCoroutine(c_effect012());
                break;
            case CollectionEffect.Effect13:
                StartCoroutine(c_effect013());
                break;
            case CollectionEffect.Effect14:
                StartCoroutine(c_effect014());
                break;
            case CollectionEffect.Effect15:
                StartCoroutine(c_effect015());
                break;
            case CollectionEffect.Effect16:
                StartCoroutine(c_effect016());
                break;
            case CollectionEffect.Effect17:
                print("collection effect 17");
                GoldEffect(1);
                EmitObject("C00003");
                break;
            case CollectionEffect.Effect18:
                GoldEffect(2);
                break;
            case CollectionEffect.Effect19:
                GoldEffect(1);
                // Three separate calls give three independent objects, each with its own collider,
                // start offset and GUID-suffixed name.
                EmitObject("T0001");
                EmitObject("T0001");
                EmitObject("T0001");
                break;
            case CollectionEffect.Effect20:
                EmitObject("T0005");
                break;
            case CollectionEffect.Effect21:
                EmitBonus("B00006");
                break;
            case CollectionEffect.Effect22:
                // SilverEffect passes the amount on to one pickup's Setup, so this is a single
                // object carrying 1000, not 1000 objects; GoldEffect likewise makes one object per
                // call and forwards its argument to StartObject.
                SilverEffect(1000);
                GoldEffect(1);
                break;
            case CollectionEffect.Effect23:
                EmitObject("T0005");
                break;
            case CollectionEffect.Effect24:
                EmitObject("T0002");
                break;
            case CollectionEffect.Effect25:
                SilverEffect(1250);
                break;
            case CollectionEffect.Effect26:
                SilverEffect(750);
                GoldEffect(1);
                break;
            case CollectionEffect.Effect27:
                GoldEffect(2);
                break;
            case CollectionEffect.Effect28:
                EmitBonus("B00008");
                GoldEffect(1);
                break;
            case CollectionEffect.Effect29:
                GoldEffect(1);
                break;
            case CollectionEffect.Effect30:
                GoldEffect(3);
                break;
            case CollectionEffect.Effect31:
                SilverEffect(1000);
                GoldEffect(1);
                break;
            case CollectionEffect.Effect32:
                SilverEffect(1250);
                EmitObject("C00001");
                break;
            case CollectionEffect.Effect33:
                SilverEffect(1500);
                GoldEffect(2);
                break;

            case CollectionEffect.Effect34:
                GoldEffect(2);
                break;
            case CollectionEffect.Effect35:
                EmitObject("C00002");
                GoldEffect(1);
                break;
            case CollectionEffect.Effect36:
                SilverEffect(750);
                GoldEffect(1);
                break;
            case CollectionEffect.Effect37:
                GoldEffect(1);
                break;
            case CollectionEffect.Effect38:
                EmitObject("T0001");
                GoldEffect(2);
                break;
            case CollectionEffect.Effect39:
                GoldEffect(2);
                break;
            case CollectionEffect.Effect40:
                GoldEffect(5);
                break;
            case CollectionEffect.Effect41:
                EmitObject("T0002");
                GoldEffect(1);
                break;
            case CollectionEffect.Effect42:
                GoldEffect(1);
                break;
            case CollectionEffect.Effect43:
                SilverEffect(1250);
                GoldEffect(2);
                break;
            case CollectionEffect.Effect44:
                GoldEffect(3);
                break;
            case CollectionEffect.Effect45:
                EmitObject("T0001");
                GoldEffect(1);
                break;
            case CollectionEffect.Effect46:
                EmitObject("C00002");
                break;
            case CollectionEffect.Effect47:
                SilverEffect(500);
                GoldEffect(2);
                break;
            case CollectionEffect.Effect48:
                GoldEffect(4);
                break;
            case CollectionEffect.Effect49:
                SilverEffect(1250);
                GoldEffect(3);
                break;
            case CollectionEffect.Effect50:
                SilverEffect(1250);
                GoldEffect(4);
                break;
            case CollectionEffect.Effect51:
                EmitObject("C00003");
                break;
            case CollectionEffect.Effect52:
                EmitObject("T0005");
                break;
            case CollectionEffect.Effect53:
                GoldEffect(5);
                break;

            //Боевые эффекты, условно идут после 100
            case CollectionEffect.Effect100:
                // These combat effects all run as coroutines, like 1 to 16.
                StartCoroutine(c_effect100());
                break;
            case CollectionEffect.Effect101:
                StartCoroutine(c_effect101());
                break;
            case CollectionEffect.Effect102:
                StartCoroutine(c_effect102());
                break;
            case CollectionEffect.Effect103:
                StartCoroutine(c_effect103());
                break;
            case CollectionEffect.Effect104:
                StartCoroutine(c_effect104());
                break;
            case CollectionEffect.Effect105:
                StartCoroutine(c_effect105());
                break;
            case CollectionEffect.Effect106:
                StartCoroutine(c_effect106());
                break;
            case CollectionEffect.Effect107:
                StartCoroutine(c_effect107());
                break;
            case CollectionEffect.Effect108:
                StartCoroutine(c_effect108());
                break;
            case CollectionEffect.Effect109:
                StartCoroutine(c_effect109());
                break;
        }
    }

    /// <summary>
    /// Seven silver pickups of 50, one every 0.1 s: 350 in total over about 0.7 s. The other
    /// numbered coroutines follow the same pattern, total = loop count × value, so c_effect012
    /// gives 5 × 200 = 1000.
    /// </summary>
    IEnumerator c_effect001() {
        for (int i = 0; i < 7; i++) {
            SilverEffect(50);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect002() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(100);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect003() {
        // A single spawn; the wait after it only delays the end of the coroutine and does not hold
        // the bonus back.
        EmitBonus("B00001");
        yield return new WaitForSeconds(0.1f);
        yield break;
    }


    IEnumerator c_effect004() {
        EmitBonus("B00004");
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    IEnumerator c_effect005() {
        // The loop runs once, so this equals one GoldEffect call followed by a 0.1 s wait.
        for (int i = 0; i < 1; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect006() {
        EmitBonus("B00005");
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    IEnumerator c_effect007() {
        EnergyEffect();
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    /// <summary>
    /// Seven pickups of 100 and then one of 50: eight objects worth 750, the last one about 0.7 s
    /// after the first.
    /// </summary>
    IEnumerator c_effect008() {
        for (int i = 0; i < 7; i++) {
            SilverEffect(100);
            yield return new WaitForSeconds(0.1f);
        }
        SilverEffect(50);
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    IEnumerator c_effect009() {
        for (int i = 0; i < 7; i++) {
            SilverEffect(50);
            yield return new WaitForSeconds(0.1f);
        }
        GoldEffect(1);
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    /// <summary>
    /// Silver first, then gold: five pickups of 100 (500) followed by two gold objects, with 0.1 s
    /// between every spawn.
    /// </summary>
    IEnumerator c_effect010() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(100);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 2; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Three silver pickups of 50 (150) and then one energy object from EnergyEffect.
    /// </summary>
    IEnumerator c_effect011() {
        for (int i = 0; i < 3; i++) {
            SilverEffect(50);
            yield return new WaitForSeconds(0.1f);
        }
        EnergyEffect();
        yield return new WaitForSeconds(0.1f);
        yield break;
    }

    IEnumerator c_effect012() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(200);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect013() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Six pickups of 250 (1500), then one gold object.
    /// </summary>
    IEnumerator c_effect014() {
        for (int i = 0; i < 6; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 1; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect015() {
        for (int i = 0; i < 2; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect016() {
        for (int i = 0; i < 7; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Five pickups of 250 (1250), then three gold objects, eight spawns in all.
    /// </summary>
    IEnumerator c_effect100() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 3; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect101() {
        for (int i = 0; i < 4; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Five T0001 objects made through the private EmitObject, so each gets its own start point and
    /// collider.
    /// </summary>
    IEnumerator c_effect102() {
        for (int i = 0; i < 5; i++) {
            EmitObject("T0001");
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect103() {
        for (int i = 0; i < 1; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 3; i++) {
            EmitObject("T0001");
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect104() {
        for (int i = 0; i < 8; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect105() {
        for (int i = 0; i < 1; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 5; i++) {
            SilverEffect(100);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// The only sequence spaced at 0.2 s instead of 0.1 s; two gold objects about 0.2 s apart.
    /// </summary>
    IEnumerator c_effect106() {
        for (int i = 0; i < 2; i++) {
            GoldEffect(1);
            yield return new WaitForSeconds(0.2f);
        }
        yield break;
    }

    IEnumerator c_effect107() {
        for (int i = 0; i < 7; i++) {
            EmitObject("T0001");
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    IEnumerator c_effect108() {
        for (int i = 0; i < 6; i++) {
            SilverEffect(250);
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    /// <summary>
    /// Five pickups of 100 (500), followed by three T0001 objects.
    /// </summary>
    IEnumerator c_effect109() {
        for (int i = 0; i < 5; i++) {
            SilverEffect(100);
            yield return new WaitForSeconds(0.1f);
        }
        for (int i = 0; i < 3; i++) {
            EmitObject("T0001");
            yield return new WaitForSeconds(0.1f);
        }
        yield break;
    }

    //спец. эффекты (например, энергия в кругу)
    void EnergyEffect() {
        // The same Items/C00003 prefab that EmitEffect sends through EmitObject for several cases;
        // here it is called without a position and moved afterwards to the shared spawn point (0,
        // 0, -20).
        var energy = Utility.CreateObject("Items/C00003");
        energy.transform.position = Vector3.zero - 20 * Vector3.forward;

        // A GUID suffix makes each spawned instance's name distinct, so objects made from the same
        // prefab can be told apart by name.
        energy.name += Guid.NewGuid().ToString();

        var base_energy = energy.GetComponent<SpriteBase>();
        var collider = energy.AddComponent<BoxCollider>();
        // The collider is twice the sprite's width and height with zero depth. Every spawner here
        // uses the same doubling.
        collider.size = new Vector3(base_energy.width * 2, base_energy.height * 2, 0);

        EnergyObject energyObject = null;
        // The prefab may already carry EnergyObject. One is added only when it does not, so the
        // object never ends up with two.
        energyObject = energy.GetComponent<EnergyObject>();
        if (!energyObject) {
            energyObject = energy.AddComponent<EnergyObject>();
        }

        // Uses the ping-pong animation rather than the arc used by silver and gold. StartObject is
        // deferred into the callback, so the controller starts the object's behaviour, not this
        // method.
        AnimationController.Instance.AnimatePingPong(energy, () => { energyObject.StartObject(); });

        // Sparks are fired at the same fixed point where the energy object was placed.
        Utility.FireSparks(Vector3.zero - 20 * Vector3.forward);
    }

    private void SilverEffect(int number) {
        // Unlike GoldEffect, this reuses the BoxCollider already on the SILVERUNIVERSAL prefab and
        // only resizes it, so the prefab must carry one or the resize on the next lines meets a
        // null reference.
        var go = Utility.CreateObject("Items/SILVERUNIVERSAL");
        var sou = go.GetComponent<SilverObjectUniversal>();
        sou.gameObject.name = sou.gameObject.name + Guid.NewGuid().ToString();
        // The start point is (0, 0, -20) plus the offset returned by
        // Utility.GetRandomCircleAddition(50); the private EmitObject and GoldEffect use the same
        // rule.
        sou.transform.position = Vector3.zero - 20 * Vector3.forward +
                                 Utility.GetRandomCircleAddition(50);
        sou.gameObject.GetComponent<BoxCollider>().size = new Vector3(sou.GetComponent<SpriteBase>().width * 2,
            sou.GetComponent<SpriteBase>().height * 2, 0);

        AnimationController.Instance.AnimateArc(sou.gameObject, () => {
            // Setup gets the amount and a fixed 5 in the position that EmitMoney fills with the
            // caller's waitTime, and it runs only inside the arc callback.
            sou.Setup(number, 5);
        });
    }

    private void GoldEffect(int number) {
        // Loaded from Resources on every call rather than cached in a field, so a burst of
        // GoldEffect calls repeats the lookup each time.
        var prefab = Resources.Load("Items/GOLD4", typeof(GameObject)) as GameObject;
        var go = Instantiate(prefab,
            Vector3.zero - 20 * Vector3.forward + Utility.GetRandomCircleAddition(50),
            Quaternion.identity) as GameObject;
        go.name = go.name + Guid.NewGuid().ToString();
        float width = go.GetComponent<SpriteBase>().width;
        float height = go.GetComponent<SpriteBase>().height;
        BoxCollider collider = go.AddComponent<BoxCollider>();
        collider.size = new Vector3(width * 2, height * 2, 0);

        var goldComponent = go.AddComponent<GoldObject>();

        // number reaches StartObject only inside the arc callback. EmitGold, by contrast, calls
        // StartObject right away.
        AnimationController.Instance.AnimateArc(go, () => { goldComponent.StartObject(number); });
    }

    private void EmitObject(string pPrefabId) {
        GameObject lPrefab = null;
        U.LoadPrefabIfNeeded(ref lPrefab, "Items/" + pPrefabId);

        Vector3 lPosition = Vector3.zero - 20 * Vector3.forward + Utility.GetRandomCircleAddition(50);
        GameObject lInstance = (GameObject)Instantiate(lPrefab, lPosition, Quaternion.identity);
        lInstance.name += Guid.NewGuid().ToString();
        float width = lInstance.GetComponent<SpriteBase>().width;
        float height = lInstance.GetComponent<SpriteBase>().height;

        Vector3 size = new Vector3(2 * width, 2 * height, 0);

        lInstance.AddComponent<BoxCollider>().size = size;
        // Any SpriteText among the children is blanked so the spawned item shows no label; prefabs
        // without one skip this step.
        SpriteText _sprite = lInstance.GetComponentInChildren<SpriteText>();
        if (_sprite)
            _sprite.Text = string.Empty;
        
        var lCollectionObject = lInstance.AddComponent<CollectionObject>();
        
        AnimationController.Instance.AnimateArc(lInstance, () => {
            // The prefab id is also the key for the object's info in GS.resourceParser, so each id
            // used here must name both a prefab under Items/ and a parsed object entry.
            lCollectionObject.StartObject(GS.resourceParser.GetObjectInfoForPrefabId(pPrefabId));
        });
    }

    /// <summary>
    /// Spawns at (0, 0, -20) with no random offset and uses the ping-pong animation, so two bonuses
    /// emitted in the same frame start at the same point.
    /// </summary>
    private void EmitBonus(string bonusId) {
        var prefab = Resources.Load("Items/" + bonusId, typeof(GameObject)) as GameObject;
        var go = Instantiate(prefab, Vector3.zero - 20 * Vector3.forward, Quaternion.identity) as GameObject;
        go.name = go.name + Guid.NewGuid().ToString();
        float width = go.GetComponent<SpriteBase>().width;
        float height = go.GetComponent<SpriteBase>().height;
        Vector3 size = new Vector3(2 * width, 2 * height, 0);

        go.AddComponent<BoxCollider>().size = size;
        SpriteText _sprite = go.GetComponentInChildren<SpriteText>();
        if (_sprite)
            _sprite.Text = string.Empty;

        var bonus = go.AddComponent<BonusObject>();

        AnimationController.Instance.AnimatePingPong(go, () => { bonus.StartObject(GS.resourceParser.GetObjectInfoForPrefabId(bonusId)); });
    }

    /// <summary>
    /// Public entry that starts the batching coroutine on this component, so callers do not need
    /// StartCoroutine themselves.
    /// </summary>
    public void emitBonusContinously(string id, Vector3 position, int count, int patCount) {
        StartCoroutine(c_emitBonusContinously(id, position, count, patCount));
    }


    /// <summary>
    /// Splits count into stacks of patCount, emitting one stack every 0.1 s near position and then
    /// one last stack for the remainder. For count 23 and patCount 10: div 2, rem 3, so stacks of
    /// 10, 10 and 3. patCount must be positive, because zero throws DivideByZeroException at the
    /// division; a count of zero emits nothing.
    /// </summary>
    IEnumerator c_emitBonusContinously(string id, Vector3 position, int count, int patCount) {
        int div = count / patCount;
        int rem = count % patCount;

        for (int i = 0; i < div; i++) {
            emitBonusObject(id, position + Utility.GetRandomCircleAddition(50), patCount);
            yield return new WaitForSeconds(0.1f);
        }

        // The remainder stack comes right after the last full stack's 0.1 s wait. When count
        // divides evenly no extra object is spawned.
        if (rem > 0)
            emitBonusObject(id, position + Utility.GetRandomCircleAddition(50), rem);
    }


    /// <summary>
    /// Spawns exactly at position, keeping its z, and passes the whole count to startObject
    /// together with the bonus data from ResourceAPI.GetBonus, so one object carries the stack.
    /// </summary>
    public void emitBonusObject(string id, Vector3 position, int count) {
        string objectPath = "Items/" + id;
        GameObject objectPrefab = (GameObject)Resources.Load(objectPath, typeof(GameObject));

        GameObject lEmittedObject = (GameObject)Instantiate(objectPrefab, position,
            Quaternion.identity);
        lEmittedObject.name += Guid.NewGuid().ToString();
        float width = lEmittedObject.GetComponent<SpriteBase>().width;
        float height = lEmittedObject.GetComponent<SpriteBase>().height;
        lEmittedObject.AddComponent<BoxCollider>().size = new Vector3(width * 2, height * 2, 0);

        if (lEmittedObject.GetComponentInChildren<SpriteText>()) {
            lEmittedObject.GetComponentInChildren<SpriteText>().Text = string.Empty;
        }

        var bonus = lEmittedObject.AddComponent<BonusObject>();

        AnimationController.Instance.AnimateArc(lEmittedObject, () => {
            bonus.startObject(ResourceAPI.GetBonus(id), count);
        });
    }

    /// <summary>
    /// Public overload: keeps only the x and y of pos and forces z to -20. It uses the ping-pong
    /// animation instead of the arc used by the private EmitObject, and it attaches the same
    /// CollectionObject.
    /// </summary>
    public void EmitObject(string bonusId, Vector3 pos) {
        var prefab = Resources.Load("Items/" + bonusId, typeof(GameObject)) as GameObject;
        var go = Instantiate(prefab, new Vector3(pos.x, pos.y, 0) - 20 * Vector3.forward, Quaternion.identity) as GameObject;
        go.name = go.name + Guid.NewGuid().ToString();
        float width = go.GetComponent<SpriteBase>().width;
        float height = go.GetComponent<SpriteBase>().height;
        Vector3 size = new Vector3(2 * width, 2 * height, 0);

        go.AddComponent<BoxCollider>().size = size;
        SpriteText _sprite = go.GetComponentInChildren<SpriteText>();
        if (_sprite)
            _sprite.Text = string.Empty;

        var co = go.AddComponent<CollectionObject>();

        AnimationController.Instance.AnimatePingPong(go, () => { co.StartObject(GS.resourceParser.GetObjectInfoForPrefabId(bonusId)); });
    }

    private Vector3 GenerateDestPosition() {
        var x = xmin + UnityEngine.Random.value * (xmax - xmin);
        var y = ymin + UnityEngine.Random.value * (ymax - ymin);
        var destPosition = new Vector3(x, y, zValue);

        return destPosition;
    }

    /// <summary>
    /// Clamps x and y independently to the Diapason box and leaves z unchanged; a point already
    /// inside is returned as is.
    /// </summary>
    private Vector3 SetInBounds(Vector3 vec) {
        if (vec.x < xMinDiapason) {
            vec = new Vector3(xMinDiapason, vec.y, vec.z);
        }
        else if (vec.x > xMaxDiapason) {
            vec = new Vector3(xMaxDiapason, vec.y, vec.z);
        }
        if (vec.y < yMinDiapason) {
            vec = new Vector3(vec.x, yMinDiapason, vec.z);
        }
        else if (vec.y > yMaxDiapason) {
            vec = new Vector3(vec.x, yMaxDiapason, vec.z);
        }

        vec = new Vector3(vec.x, vec.y, vec.z);

        return vec;
    }

    /// <summary>
    /// Builds start, peak and landing points. p1 is a random unit-sphere direction scaled by a
    /// random 0..1 factor and 200, so the x,y landing offset is at most 200 and is often shorter
    /// because its z part is dropped. The start and landing points share z -30, and the peak is
    /// their midpoint raised 200 in y. Example: start (100, 100) with offset (150, 80) lands at
    /// (250, 180) and peaks at (175, 340). The array order is start, peak, landing.
    /// </summary>
    private Vector3[] GetAnimPositions(Transform t) {
        var p1 = UnityEngine.Random.onUnitSphere * (UnityEngine.Random.value) * 200;

        var pos1 = new Vector3(t.transform.position.x, t.transform.position.y, -30);
        var pos2 = pos1 + new Vector3(p1.x, p1.y, 0);
        pos2 = SetInBounds(pos2);
        var pos3 = (pos1 + pos2) * 0.5f + 200 * Vector3.up;

        return new[] {
            pos1, pos3, pos2
        };
    }

    /// <summary>
    /// Same construction as the Transform overload, taking the start point directly.
    /// </summary>
    private Vector3[] GetAnimPositions(Vector3 startPos) {
        var pos1 = new Vector3(startPos.x, startPos.y, -30);

        var p1 = UnityEngine.Random.onUnitSphere * (UnityEngine.Random.value) * 200;
        var pos2 = pos1 + new Vector3(p1.x, p1.y, 0);
        pos2 = SetInBounds(pos2);
        var pos3 = (pos1 + pos2) * 0.5f + 200 * Vector3.up;

        return new[] {
            pos1, pos3, pos2
        };
    }

    /// <summary>
    /// One scale per keyframe: normal size, doubled in x and y at the peak, normal again on
    /// landing, with z kept at 1.
    /// </summary>
    private Vector3[] GetAnimScales() {
        return new[] {Vector3.one, new Vector3(2f, 2f, 1f), Vector3.one};
    }

    /// <summary>
    /// One time per keyframe, matching the three positions and scales: the rise to the peak spans
    /// 0.4 and the fall 0.5.
    /// </summary>
    private float[] GetAnimTimes() {
        return new[] {0f, 0.4f, 0.9f};
    }

    //эффекты в новномерной системе, с произвольной точки
    public void EmitMoney(Vector3 position, int numberMoney, float waitTime) {
        // Loaded on the first call only; later calls instantiate from the stored prefab.
        if (!moneyPrefabUniversal) {
            moneyPrefabUniversal = (GameObject)Resources.Load("Items/SILVERUNIVERSAL", typeof(GameObject));
        }

        var money = (GameObject)Instantiate(moneyPrefabUniversal, position, Quaternion.identity);
        var scriptMoney = money.GetComponent<SilverObjectUniversal>();
        // Setup runs straight away with the caller's amount and waitTime, before any movement
        // starts.
        scriptMoney.Setup(numberMoney, waitTime);
        money.name = money.name + Guid.NewGuid();

        // The particles are created one unit toward -z from the money and parented to it, so they
        // move with it through the animation.
        var particles =
            Utility.CreateObject("Effects/SilverParticles",
                money.transform.position - Vector3.forward);
        particles.transform.parent = money.transform;

        // Guarded: with no AnimationController the money still spawns and stays where it was
        // created. EmitGold, EmitExp and EmitEnergy use the same check.
        if (AnimationController.Instance) {
            AnimationController.Instance.MoveAndScaleBySequence(money.transform, GetAnimPositions(money.transform),
                GetAnimScales(), GetAnimTimes(), null);
        }
    }

    /// <summary>
    /// Same placement, label blanking and ping-pong flow as the public EmitObject overload, but
    /// attaches WeaponObject.
    /// </summary>
    public void EmitWeapon(string bonusId, Vector3 pos) {
        var prefab = Resources.Load("Items/" + bonusId, typeof(GameObject)) as GameObject;
        var go = Instantiate(prefab, new Vector3(pos.x, pos.y, 0) - 20 * Vector3.forward, Quaternion.identity) as GameObject;
        go.name = go.name + Guid.NewGuid().ToString();
        float width = go.GetComponent<SpriteBase>().width;
        float height = go.GetComponent<SpriteBase>().height;
        Vector3 size = new Vector3(2 * width, 2 * height, 0);

        go.AddComponent<BoxCollider>().size = size;
        SpriteText _sprite = go.GetComponentInChildren<SpriteText>();
        if (_sprite)
            _sprite.Text = string.Empty;

        var co = go.AddComponent<WeaponObject>();

        AnimationController.Instance.AnimatePingPong(go, () => { co.StartObject(GS.resourceParser.GetObjectInfoForPrefabId(bonusId)); });
    }

    public void emitWeaponContinously(string id, Vector3 position, int count, int patCount) {
        StartCoroutine(c_emitWeaponContinously(id, position, count, patCount));
    }


    /// <summary>
    /// Same batching as c_emitBonusContinously, with the same precondition on patCount: count 7
    /// with patCount 3 gives stacks of 3, 3 and then 1.
    /// </summary>
    IEnumerator c_emitWeaponContinously(string id, Vector3 position, int count, int patCount) {
        int div = count / patCount;
        int rem = count % patCount;

        for (int i = 0; i < div; i++) {
            emitWeaponObject(id, position + Utility.GetRandomCircleAddition(50), patCount);
            yield return new WaitForSeconds(0.1f);
        }

        if (rem > 0)
            emitWeaponObject(id, position + Utility.GetRandomCircleAddition(50), rem);
    }

    /// <summary>
    /// Spawns exactly at position and passes the weapon data from ResourceAPI.GetWeapon and the
    /// whole count to a single WeaponObject.
    /// </summary>
    public void emitWeaponObject(string id, Vector3 position, int count) {
        string objectPath = "Items/" + id;
        GameObject objectPrefab = (GameObject)Resources.Load(objectPath, typeof(GameObject));

        GameObject lEmittedObject = (GameObject)Instantiate(objectPrefab, position,
            Quaternion.identity);
        lEmittedObject.name += Guid.NewGuid().ToString();
        float lWidth = lEmittedObject.GetComponent<SpriteBase>().width;
        float lHeight = lEmittedObject.GetComponent<SpriteBase>().height;
        lEmittedObject.AddComponent<BoxCollider>().size = new Vector3(lWidth * 2, lHeight * 2, 0);


        if (lEmittedObject.GetComponentInChildren<SpriteText>()) {
            lEmittedObject.GetComponentInChildren<SpriteText>().Text = string.Empty;
        }

        var lWeapon = lEmittedObject.AddComponent<WeaponObject>();

        AnimationController.Instance.AnimateArc(lEmittedObject, () => {
            lWeapon.startObject(ResourceAPI.GetWeapon(id), count);
        });
    }

    /// <summary>
    /// Same flow as emitBonusObject, but takes the object info from GS.resourceParser by prefab id
    /// and attaches ToolObject.
    /// </summary>
    public void emitToolObject(string id, Vector3 position, int count) {
        var objectPath = "Items/" + id;
        var objectPrefab = (GameObject)Resources.Load(objectPath, typeof(GameObject));

        var emittedObject = (GameObject)Instantiate(objectPrefab, position,
            Quaternion.identity);
        emittedObject.name += Guid.NewGuid().ToString();
        float lWidth = emittedObject.GetComponent<SpriteBase>().width;
        float lHeight = emittedObject.GetComponent<SpriteBase>().height;
        emittedObject.AddComponent<BoxCollider>().size = new Vector3(lWidth * 2, lHeight * 2, 0);

        if (emittedObject.GetComponentInChildren<SpriteText>()) {
            emittedObject.GetComponentInChildren<SpriteText>().Text = string.Empty;
        }

        var tool = emittedObject.AddComponent<ToolObject>();

        AnimationController.Instance.AnimateArc(emittedObject, () => {
            tool.startObject(GS.resourceParser.GetObjectInfoForPrefabId(id), count);
        });
    }

    /// <summary>
    /// Same flow as emitToolObject, attaching ConsumableObject instead.
    /// </summary>
    public void emitConsumableObject(string id, Vector3 position, int count) {
        var objectPath = "Items/" + id;
        var objectPrefab = (GameObject)Resources.Load(objectPath, typeof(GameObject));

        var emittedObject = (GameObject)Instantiate(objectPrefab, position,
            Quaternion.identity);
        emittedObject.name += Guid.NewGuid().ToString();
        float lWidth = emittedObject.GetComponent<SpriteBase>().width;
        float lHeight = emittedObject.GetComponent<SpriteBase>().height;
        emittedObject.AddComponent<BoxCollider>().size = new Vector3(lWidth * 2, lHeight * 2, 0);

        if (emittedObject.GetComponentInChildren<SpriteText>()) {
            emittedObject.GetComponentInChildren<SpriteText>().Text = string.Empty;
        }

        var tool = emittedObject.AddComponent<ConsumableObject>();

        AnimationController.Instance.AnimateArc(emittedObject, () => {
            tool.startObject(GS.resourceParser.GetObjectInfoForPrefabId(id), count);
        });
    }

    /// <summary>
    /// Created through Utility.CreateObject and then moved to startPosition; unlike EmitMoney there
    /// is no cached prefab field for GOLD4.
    /// </summary>
    public void EmitGold(Vector3 startPosition, int numGold, float waitTime) {
        var go = Utility.CreateObject("Items/GOLD4");
        go.transform.position = startPosition;
        var gold = go.AddComponent<GoldObject>();
        // A component's name is its GameObject's name, so this renames the spawned object itself.
        gold.name = gold.name + Guid.NewGuid().ToString();
        var box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(go.GetComponent<SpriteBase>().width * 2, go.GetComponent<SpriteBase>().height * 2, 0);
        // waitTime is set on the component before StartObject runs below.
        gold.waitTime = waitTime;

        var particles =
            Utility.CreateObject("Effects/GoldParticles",
                gold.transform.position - Vector3.forward);
        particles.transform.parent = gold.transform;
        // Started at once rather than from an animation callback, so StartObject runs before the
        // move sequence is requested.
        gold.StartObject(numGold);

        if (AnimationController.Instance) {
            AnimationController.Instance.MoveAndScaleBySequence(gold.transform, GetAnimPositions(gold.transform),
                GetAnimScales(), GetAnimTimes(), null);
        }
    }

    /// <summary>
    /// Same flow as EmitMoney with the EXPUNIVERSAL prefab, but without attached particles.
    /// </summary>
    public void EmitExp(Vector3 position, int numberExp, float waitTime) {
        if (!expPrefabUniversal) {
            expPrefabUniversal = (GameObject)Resources.Load("Items/EXPUNIVERSAL", typeof(GameObject));
        }

        var exp = (GameObject)Instantiate(expPrefabUniversal, position, Quaternion.identity);
        var scriptExp = exp.GetComponent<ExpObjectUniversal>();
        scriptExp.Setup(numberExp, waitTime);
        exp.name = exp.name + Guid.NewGuid();

        if (AnimationController.Instance) {
            AnimationController.Instance.MoveAndScaleBySequence(exp.transform, GetAnimPositions(exp.transform),
                GetAnimScales(), GetAnimTimes(), null);
        }
    }

    /// <summary>
    /// Same flow as EmitExp, using the ENERGYUNIVERSAL prefab and its EnergyObjectUniversal
    /// component.
    /// </summary>
    public void EmitEnergy(Vector3 position, int numberEnergy, float waitTime) {
        if (!energyPrefabUniversal) {
            energyPrefabUniversal = (GameObject)Resources.Load("Items/ENERGYUNIVERSAL", typeof(GameObject));
        }

        var energy = (GameObject)Instantiate(energyPrefabUniversal, position, Quaternion.identity);
        var scriptEnergy = energy.GetComponent<EnergyObjectUniversal>();
        scriptEnergy.Setup(numberEnergy, waitTime);
        energy.name = energy.name + Guid.NewGuid();

        if (AnimationController.Instance) {
            AnimationController.Instance.MoveAndScaleBySequence(energy.transform, GetAnimPositions(energy.transform),
                GetAnimScales(), GetAnimTimes(), null);
        }
    }

    /// <summary>
    /// The magnifier effect is created at startPosition and handed to its BizieMoveTo with
    /// endPosition, time and actionWhenCompleted; the other Move arguments are fixed. The prefab
    /// must carry BizieMoveTo.
    /// </summary>
    public void EmitToolsEffect1(Vector3 startPosition, Vector3 endPosition, float time, Action actionWhenCompleted) {
        if (!toolsEffect1Prefab) {
            toolsEffect1Prefab = Resources.Load("Effects/MagnifierEffect", typeof(GameObject)) as GameObject;
        }

        var prefabInstance = Instantiate(toolsEffect1Prefab, startPosition, Quaternion.identity) as GameObject;
        var mover = prefabInstance.GetComponent<BizieMoveTo>();
        mover.Move(endPosition, time, 100, actionWhenCompleted, false, 0.1f);
    }

    public void EmitSearchObjectFoundedParticles(Vector3 position) {
        if (!searchObjectFoundedParticles) {
            searchObjectFoundedParticles = Resources.Load("Effects/SearchObjectFoundedParticles", typeof(GameObject)) as GameObject;
        }

        // The instance is not kept here, so this method never moves or removes it later.
        Instantiate(searchObjectFoundedParticles, position, Quaternion.identity);
    }

    public void EmitSearchObjectFoundedParticlesOnMainCamera(Vector3 pinchCameraPosition) {
        if (!searchObjectFoundedParticles) {
            searchObjectFoundedParticles = Resources.Load("Effects/SearchObjectFoundedParticles", typeof(GameObject)) as GameObject;
        }
    }
    
    private void create_moving_fire_effect() {
        var prefab = PrefabsHolder.GetMovingFirePrefab();

        var positive = (GameObject)Instantiate(prefab);
        var positiveEffectScript = positive.GetComponent<MoveByCircleEffect>();
        positiveEffectScript.StartMoving(yMaxDiapason, 4f, 2f, 90f, 1, -20f);
        var negative = (GameObject)Instantiate(prefab);
        var negativeEffectScript = negative.GetComponent<MoveByCircleEffect>();
        negativeEffectScript.StartMoving(yMaxDiapason, 4f, 2f, -90f, 1, -20f);
    }

    /// <summary>
    /// Gets the ruby stuff id from the PortalRoomController singleton, spawns that item's icon
    /// prefab at position and hands the id to a new StuffDropObject. Unlike the other emitters it
    /// adds no collider, name suffix or animation here.
    /// </summary>
    public void emitRuby(Vector3 position) {
        StuffData lObjectData = GS.resourceParser.getStuffData(Singleton<PortalRoomController>.GetSingleton().getRubyStuffId());
        GameObject lEmittedObject = (GameObject) Instantiate(lObjectData.getIconPrefab(), position, Quaternion.identity);
        lEmittedObject.AddComponent<StuffDropObject>().startObject(lObjectData.getId());
    }
}

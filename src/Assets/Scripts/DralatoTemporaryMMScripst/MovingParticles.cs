/*
 * Moves an emitter in a straight line from a start point to an end point over a set time. At each
 * of five marker points it spawns a burst of circle particles and passes the marker's index, 0 to
 * 4, to each IndexedEventHandler that U.FindObjectsOfType returns. The three middle points act
 * only as thresholds on x: they fire when the object's x reaches theirs, not when the object
 * passes through them. After the end burst the object stops and destroys itself 2.5 seconds later.
 * Update does nothing until Setup sets started.
 */
using System;
using System.Collections;
using UnityEngine;

public class MovingParticles : MonoBehaviour
{
    public CircleParticles circleParticlesPrefab;

    /// <summary>
    /// There is one flag per marker, so each burst and event fires at most once per Setup. The
    /// names are offset by one from the points, so firstPointEmitted guards p2.
    /// </summary>
    bool zeroPointEmitted = false;
    bool firstPointEmitted = false;
    bool secondPointEmitted = false;
    bool thirdPointEmitted = false;
    bool fourPointEmitted = false;
    bool started = false;

    float timer = 0f;
    Vector3 startPos;
    Vector3 endPos;
    Vector3 p2;
    Vector3 p3;
    Vector3 p4;
    float moveTime;
    CircleParticlesInfo circleInfo;

    /// <summary>
    /// This is the radius around endPos that counts as arrival, and movement stops as soon as the
    /// object comes inside it.
    /// </summary>
    float minDistance = 10f;

    public void Setup(MovingParticlesInfo particlesInfo)
    {
        Setup(particlesInfo.point1, particlesInfo.point2, particlesInfo.point3, particlesInfo.point4, particlesInfo.point5, particlesInfo.movingTime, particlesInfo.circleParticlesInfo);
    }

    /// <summary>
    /// Resets the timer and every flag, so calling Setup again restarts the run from p1.
    /// </summary>
    public void Setup(Vector3 p1, Vector3 p2, Vector3 p3, Vector3 p4, Vector3 p5, float time, CircleParticlesInfo circlesInfo)
    {
        started = true;
        circleInfo = circlesInfo;

        gameObject.transform.position = p1;
        this.startPos = p1;
        endPos = p5;
        this.p2 = p2;
        this.p3 = p3;
        this.p4 = p4;
        moveTime = time;
        timer = 0f;
        firstPointEmitted = secondPointEmitted = thirdPointEmitted = fourPointEmitted = false;
        zeroPointEmitted = false;
    }

    private void sendIndexedEvent(int ind)
    {
        IndexedEventHandler[] eventHanders = U.FindObjectsOfType<IndexedEventHandler>();
        foreach (IndexedEventHandler hander in eventHanders)
        {
            hander.OnIndexedEventOccur(ind);
        }
    }

    void Update()
    {
        if (started)
        {
            timer += Time.deltaTime;

            // These checks run before the move at the bottom, so on the first frame the object
            // still sits at p1 and marker 0 fires at once. A middle point whose x is not above
            // p1.x fires on that same frame.
            if (gameObject.transform.position.x >= startPos.x && !zeroPointEmitted)
            {
                zeroPointEmitted = true;
                CircleParticles particles = Instantiate(circleParticlesPrefab, startPos, Quaternion.identity) as CircleParticles;
                particles.Emit(circleInfo.ParticlesColor,
                                circleInfo.StartRadius,
                                circleInfo.Count,
                                circleInfo.MaxSpeed,
                                circleInfo.MaxLifeTime,
                                circleInfo.ParticlesSize);

                sendIndexedEvent(0);
            }

            if (gameObject.transform.position.x >= p2.x && !firstPointEmitted)
            {
                firstPointEmitted = true;
                CircleParticles particles = Instantiate(circleParticlesPrefab, p2, Quaternion.identity) as CircleParticles;
                particles.Emit(circleInfo.ParticlesColor,
                                circleInfo.StartRadius,
                                circleInfo.Count,
                                circleInfo.MaxSpeed,
                                circleInfo.MaxLifeTime,
                                circleInfo.ParticlesSize);

                sendIndexedEvent(1);
            }

            if (gameObject.transform.position.x >= p3.x && !secondPointEmitted)
            {
                secondPointEmitted = true;
                CircleParticles particles = Instantiate(circleParticlesPrefab, p3, Quaternion.identity) as CircleParticles;
                particles.Emit(circleInfo.ParticlesColor,
                                circleInfo.StartRadius,
                                circleInfo.Count,
                                circleInfo.MaxSpeed,
                                circleInfo.MaxLifeTime,
                                circleInfo.ParticlesSize);

                sendIndexedEvent(2);
            }

            if (gameObject.transform.position.x >= p4.x && !thirdPointEmitted)
            {
                thirdPointEmitted = true;
                CircleParticles particles = Instantiate(circleParticlesPrefab, p4, Quaternion.identity) as CircleParticles;
                particles.Emit(circleInfo.ParticlesColor,
                                circleInfo.StartRadius,
                                circleInfo.Count,
                                circleInfo.MaxSpeed,
                                circleInfo.MaxLifeTime,
                                circleInfo.ParticlesSize);

                sendIndexedEvent(3);
            }

            // Arrival is judged by distance rather than by x. Vector3.Lerp clamps its fraction to
            // 1, so once moveTime has passed the object rests on endPos and this branch fires on
            // the next frame at the latest.
            if (Vector3.Distance(gameObject.transform.position, endPos) < minDistance && !fourPointEmitted)
            {
                fourPointEmitted = true;
                CircleParticles particles = Instantiate(circleParticlesPrefab, endPos, Quaternion.identity) as CircleParticles;
                particles.Emit(circleInfo.ParticlesColor,
                                circleInfo.StartRadius,
                                circleInfo.Count,
                                circleInfo.MaxSpeed,
                                circleInfo.MaxLifeTime,
                                circleInfo.ParticlesSize);
                // Clearing started freezes the object where it is, which can be up to minDistance
                // short of endPos.
                started = false;
                sendIndexedEvent(4);
                StartCoroutine(DestroyCor());
            }

            // Position depends only on elapsed time: with moveTime 2, one second in puts the
            // object halfway between start and end.
            gameObject.transform.position = Vector3.Lerp(startPos, endPos, timer / moveTime);
        }
    }


    IEnumerator DestroyCor()
    {
        yield return new WaitForSeconds(2.5f);
        Destroy(gameObject);
    }
}

[Serializable]
public class MovingParticlesInfo
{
    /// <summary>
    /// The points change with each use and are filled from code, while the particle settings and
    /// duration are serialized for the inspector.
    /// </summary>
    [NonSerialized]
    public Vector3 point1;
    [NonSerialized]
    public Vector3 point2;
    [NonSerialized]
    public Vector3 point3;
    [NonSerialized]
    public Vector3 point4;
    [NonSerialized]
    public Vector3 point5;

    public CircleParticlesInfo circleParticlesInfo;

    public float movingTime = 1f;
}

/*
 * Keeps the roster of cars in the round and decides how a car's death plays out, by game mode.
 * Each frame while the round is running, Update shrinks the normal-mode map toward a minimum scale
 * and toggles the dynamic nav mesh. In arena and season modes it runs a one-second clock down on
 * GameManager until time is up. GameBegin must run after Start has found the nav mesh builder; it
 * sets the shrink rate, starts every car and rebuilds carInfoList. GameOver and Victory read
 * playerCar, the roster size and GameManager.timeUp, which CarDie and Update change.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tracks every car still in the round, shrinks the normal-mode map while more than one car
/// remains, and counts the round clock down in arena and season modes.
/// </summary>
public class CarsController : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> cars = new List<GameObject>();
    [HideInInspector]
    public List<CarInfoItem> carInfoList = new List<CarInfoItem>();
    [HideInInspector]
    public GameObject playerCar;
    [HideInInspector]
    public List<CarInfoItem> killCarInfoList = new List<CarInfoItem>();
    [HideInInspector]
    public string killerName;

    public GameObject mapBox;
    /// <summary>
    /// Fraction of the original map scale removed per second; GameBegin replaces this initial
    /// value.
    /// </summary>
    float mapScaleRate = 0.01f;
    LocalNavMeshBuilder localNavMesh;
    /// <summary>
    /// Captured once in Start. Both the shrink step and the minimum are measured against it, so the
    /// map loses the same amount each second instead of a share of its current size.
    /// </summary>
    Vector3 originMapScale;
    //倒计时
    float timeAdd = 0;

    /// <summary>
    /// Last accepted time for each exact collision point, read and updated by CollisionEF.
    /// </summary>
    Dictionary<Vector3, DateTime> collisionEFTime = new Dictionary<Vector3, DateTime>();

    public static CarsController Instance { get; private set; }
    private void Awake()
    {
        // A single shared instance; if several exist, the last one to wake is the one kept.
        Instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        localNavMesh = mapBox.transform.GetComponentInChildren<LocalNavMeshBuilder>();
        originMapScale = mapBox.transform.localScale;
    }
    // Update is called once per frame
    void Update()
    {
        // The map shrink and the clock stop once time is up or the game is readying or waiting.
        if (GameManager.Instance.gameState != GameState.GameStateReadying && GameManager.Instance.gameState != GameState.GameStateWaiting && !GameManager.Instance.timeUp)
        {
            //缩小沙盘
            Vector3 mapScale = mapBox.transform.localScale;
            if (GameManager.Instance.gameMode == GameMode.GameModeNormal)
            {
                // Shrinking goes on while two or more cars remain and either axis is still above
                // its minimum. For example, with mapMinScale.x at 0.5, x stops shrinking at half
                // its start size. Once this fails, the nav mesh's dynamic updates are switched
                // off.
                if (cars.Count > 1 && (mapScale.x > originMapScale.x * GameManager.Instance.mapMinScale.x || mapScale.z > originMapScale.z * GameManager.Instance.mapMinScale.z))
                {
                    // Each frame removes deltaTime × original × rate from x and z. With a rate of
                    // 0.01, one percent of the start size goes per second, so reaching a 0.5
                    // minimum takes about 50 seconds. The y axis is never changed.
                    mapBox.transform.localScale = new Vector3(mapScale.x - Time.deltaTime * originMapScale.x * mapScaleRate, mapScale.y, mapScale.z - Time.deltaTime * originMapScale.z * mapScaleRate);
                    localNavMesh.disableDymicNavMesh = false;
                }
                else
                {
                    //达到沙盘容量上限
                    localNavMesh.disableDymicNavMesh = true;
                }
            }
            // The arena and season blocks share timeAdd and are identical; only the one matching
            // the current mode runs. Neither runs once a single car remains.
            if (cars.Count > 1 && GameManager.Instance.gameMode == GameMode.GameModeArena1)
            {
                timeAdd += Time.deltaTime;
                // Any time beyond one second is dropped. For example, frames of 0.4 s reach 1.2,
                // take one second off the clock and reset to 0, losing 0.2.
                if (timeAdd >= 1)
                {
                    GameManager.Instance.leftTime -= 1;
                    // timeUp becomes true only when leftTime is exactly zero, which stops this
                    // whole block on the next frame.
                    GameManager.Instance.timeUp = GameManager.Instance.leftTime == 0 ? true : false;
                    timeAdd = 0;
                }
            }
            if (cars.Count > 1 && GameManager.Instance.gameMode == GameMode.GameModeSeason)
            {
                timeAdd += Time.deltaTime;
                if (timeAdd >= 1)
                {
                    GameManager.Instance.leftTime -= 1;
                    GameManager.Instance.timeUp = GameManager.Instance.leftTime == 0 ? true : false;
                    timeAdd = 0;
                }
            }
        }
    }

    /// <summary>
    /// 获取除当前物体的其他小车
    /// </summary>
    /// <param name="thisGameObject">当前小车</param>
    /// <returns></returns>
    public GameObject getOtherTarget(GameObject thisGameObject)
    {
        // Starting target at the caller's own car forces at least one pick.
        GameObject target = thisGameObject;
        List<GameObject> liveCars = LiveCar();
        if (liveCars.Count <= 1)
        {
            return null;
        }
        else
        {
            // maxCount is raised before every pick and the method gives up once it passes the live
            // count, so at most liveCars.Count - 1 random picks are made. With 3 live cars there
            // are two picks; if both land on the caller, or in season mode on a car of the same
            // role, null comes back even though other cars exist.
            int maxCount = 1;
            while (target == thisGameObject)
            {
                maxCount += 1;
                if (maxCount > liveCars.Count)
                {
                    return null;
                }
                int index = UnityEngine.Random.Range(0, liveCars.Count);
                // In season mode a pick counts only if its gameSeasonRole differs from the
                // caller's, so cars only target the other side.
                if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
                {
                    GameObject targetGo = liveCars[index];
                    Car targetCar = targetGo.GetComponent<Car>();
                    Car thisCar = thisGameObject.GetComponent<Car>();
                    if (thisCar.gameSeasonRole != targetCar.gameSeasonRole)
                        target = targetGo;
                }
                else
                {
                    target = liveCars[index];
                }
            }
            return target;
        }
    }

    //仍存活的车
    public List<GameObject> LiveCar()
    {
        // Fresh list each call: the cars that are not destroyed and not flagged willDie.
        List<GameObject> result = new List<GameObject>();
        for (int i = 0; i < cars.Count; i++)
        {
            //gameObject不为null且非willdie的车
            GameObject g = cars[i];
            if (IsCarLive(g))
            {
                result.Add(g);
            }
        }
        return result;
    }

    /// <summary>
    /// Same filter as LiveCar, without building a list.
    /// </summary>
    public int LiveCarCount()
    {
        int result = 0;
        for (int i = 0; i < cars.Count; i++)
        {
            GameObject g = cars[i];
            if (IsCarLive(g))
            {
                result++;
            }
        }
        return result;
    }

    /// <summary>
    /// Throttles collision effects per point. It returns true the first time a point is seen, then
    /// again only after more than 500 ms have passed since the last true for that same point. Keys
    /// are exact Vector3 values, so any slightly different point gets its own timer.
    /// </summary>
    public bool CollisionEF(Vector3 collisionPoint)
    {
        DateTime now = DateTime.Now;
        if (!collisionEFTime.ContainsKey(collisionPoint))
        {
            collisionEFTime[collisionPoint] = now;
            return true;
        }
        else
        {
            DateTime lastTime = collisionEFTime[collisionPoint];
            TimeSpan nowTicks = new TimeSpan(now.Ticks);
            TimeSpan lastTicks = new TimeSpan(lastTime.Ticks);
            // Duration makes the gap positive even if the clock moved backward.
            TimeSpan diff = nowTicks.Subtract(lastTicks).Duration();
            if (diff.TotalMilliseconds > 500)
            {
                collisionEFTime[collisionPoint] = now;
                return true;
            }
            return false;
        }
    }

    public void CarDie(GameObject carObject)
    {
        Car c = carObject.GetComponent<Car>();
        // In arena mode a car with more than one life left is revived. The revive is immediate if
        // it is the only car and delayed otherwise, and it never leaves the roster.
        if (GameManager.Instance.gameMode == GameMode.GameModeArena1 && c.leftLife > 1)
        {
            if (cars.Count == 1)
            {
                c.Revive();
            }
            else
            {
                c.DelayRevive();
            }
            return;
        }
        if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            if (cars.Count == 1)
            {
                c.Revive();
                return;
            }
            // In season mode a death is always a revive. It is immediate when the car is alone or
            // the clock is at or below GameConfig.revivingTime, because a delayed revive would not
            // fit in the time left.
            if (GameManager.Instance.leftTime <= GameConfig.revivingTime)
            {
                c.Revive();
                return;
            }
            c.DelayRevive();
            return;
        }

        // All other cases end the car for good: DidDie, removal from the roster, then destruction
        // two seconds later. carObject must be in cars, because IndexOf returns -1 otherwise and
        // RemoveAt throws.
        carObject.GetComponent<Car>().DidDie();
        int index = cars.IndexOf(carObject);
        cars.RemoveAt(index);
        Destroy(carObject, 2);
        if (carObject == playerCar)
            playerCar = null;
    }

    bool IsCarLive(GameObject g)
    {
        // Unity's == also treats a destroyed object as null, so a car removed by Destroy counts as
        // not live.
        if (g == null)
            return false;
        return !g.GetComponent<Car>().GetWillDie();
    }

    public bool PlayerIsLive()
    {
        return IsCarLive(playerCar);
    }

    public void GameBegin()
    {
        // Arena mode scales the shrink speed up and the nav-mesh update interval down by the same
        // factor. With arenaMapScaleRateAdd at 2, the rate doubles and the interval drops from 1.5
        // s to 0.75 s.
        mapScaleRate = GameManager.Instance.mapScaleRate * ((GameManager.Instance.gameMode == GameMode.GameModeArena1) ? (GameManager.Instance.arenaMapScaleRateAdd) : 1);
        localNavMesh.updateTimeDuration = 1.5f / ((GameManager.Instance.gameMode == GameMode.GameModeArena1) ? (GameManager.Instance.arenaMapScaleRateAdd) : 1);
        localNavMesh.disableDymicNavMesh = false;
        carInfoList = new List<CarInfoItem>();
        for (int i = 0; i < cars.Count; i++)
        {
            GameObject g = cars[i];
            Car car = g.GetComponent<Car>();
            // BeginGame runs before carInfoItem is read, because PlayerCar.BeginGame creates a new
            // item there.
            car.BeginGame();
            if (g != playerCar)
            {
                // Random.Range with ints excludes the maximum, so each non-player car is activated
                // after 0.0 to 1.9 s in 0.1 s steps.
                int randomTime = UnityEngine.Random.Range(0, 20);
                StartCoroutine(ExecuteAfterTime(g, randomTime / 10f));
            }
            carInfoList.Add(car.carInfoItem);
        }
    }
    IEnumerator ExecuteAfterTime(GameObject car, float time)
    {
        yield return new WaitForSeconds(time);
        car.SetActive(true);
    }

    /// <summary>
    /// 游戏是否结束
    /// </summary>
    public bool GameOver()
    {
        if (GameManager.Instance.gameMode == GameMode.GameModeNormal)
        {
            // Normal mode has no clock, so only the player being gone or a single car left ends
            // it.
            return playerCar == null || cars.Count == 1;
        }
        else if (GameManager.Instance.gameMode == GameMode.GameModeSeason)
        {
            // Season mode ends on the same three conditions as the other timed modes.
            return playerCar == null || cars.Count == 1 || GameManager.Instance.timeUp;
        }
        return playerCar == null || cars.Count == 1 || GameManager.Instance.timeUp;
    }

    public bool Victory()
    {
        // The player wins only if their car is live and is the last one on the roster.
        return PlayerIsLive() && cars.Count == 1;
    }

    /// <summary>
    /// 玩家剩余的复活次数
    /// </summary>
    public int PlayerLeftLife()
    {
        // After CarDie removes the player's car, this reports zero lives.
        if (playerCar == null)
        {
            return 0;
        }
        else
        {
            return playerCar.GetComponent<Car>().leftLife;
        }
    }

    public void SetPlayerLeftLife(int life)
    {
        // playerCar must be set when this is called.
        playerCar.GetComponent<Car>().leftLife = life;
    }

    public void DebugVictory()
    {
        // Makes every live non-player car exit, which leaves the player's car as the one that
        // remains.
        for (int i = 0; i < cars.Count; i++)
        {
            GameObject g = cars[i];
            Car gameCar = g.GetComponent<Car>();
            if (!gameCar.GetWillDie())
            {
                if (g != playerCar)
                {
                    gameCar.CarWillExit();
                }
            }
        }
    }
}

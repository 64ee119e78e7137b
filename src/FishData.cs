/*
 * A mutable description of one fish: id, size, start point, per-axis and overall speed, style,
 * sequence, a scale value, a list of Vector2 points, the id of a next fish, a group number and a
 * flow flag. Almost every property passes straight through to its backing field. The _Anthors
 * setter is the exception, because it stores a copy of the list it receives.
 */
using System.Collections.Generic;
using UnityEngine;

public class FishData {
    /// <summary>
    /// 默认是静止时钟状态
    /// </summary>
    private string _moveState = "static";
    private string _id;
    public string _Id {
        get { return _id; }
        set { _id = value; }
    }
    /// <summary>
    /// 最基础鱼的大小
    /// </summary>
    public float size = 1f;
    /// <summary>
    /// 顺时针 和 逆时针
    /// </summary>
    public string _MoveState {
        get { return _moveState; }
        set { _moveState = value; }
    }
    /// <summary>
    /// 开始位置横坐标
    /// </summary>
    private float _startX;
    public float _StartX {
        get { return _startX; }
        set { _startX = value; }
    }
    private float _startY;
    public float _StartY {
        get { return _startY; }
        set { _startY = value; }
    }
    private float _speedX;
    public float _SpeedX {
        get { return _speedX; }
        set { _speedX = value; }
    }
    private float _speedY;
    public float _SpeedY {
        get { return _speedY; }
        set { _speedY = value; }
    }
    private string _style;
    public string _Style {
        get { return _style; }
        set { _style = value; }
    }
    private string _sequence;
    public string _Sequence {
        get { return _sequence; }
        set { _sequence = value; }
    }

    private float _radioScale;
    public float _RadioScale {
        get { return _radioScale; }
        set { _radioScale = value; }
    }
    /// <summary>
    /// This stays null until _Anthors is set. The getter returns this list itself, so a caller that
    /// edits the returned list changes this fish.
    /// </summary>
    private List<Vector2> _anthors;
    public List<Vector2> _Anthors {
        get { return _anthors; }
        set {
            // The setter builds a fresh list, so later edits to the caller's list do not reach
            // this fish. A null value throws at value.Count.
            List<Vector2> anthors = new List<Vector2>();
            for (int i = 0; i < value.Count; i++) {
                Vector2 target = new Vector2(value[i].x, value[i].y);
                anthors.Add(target);
            }
            _anthors = anthors;
        }
    }
    private float _speed;
    public float _Speed {    
        get { return _speed; }
        set { _speed = value; }
    }
    private string _nextFishId;
    public string _NextFishId {
        get { return _nextFishId; }
        set { _nextFishId = value; }
    }
    /// <summary>
    /// groups defaults to 0 and isFlow defaults to true for every new instance.
    /// </summary>
    public int groups = 0;
    public bool isFlow = true;

}

/*
 * Moves the player's bubble by finger drag inside fixed bounds, reports the first tutorial step,
 * and tweens the bubble off the top of the screen when a level ends. Awake hands the view to
 * MediatorCreate, and noticeList and receiveNotice are the IPanel pair through which
 * "game_over_level" notices arrive. currentChannel is static, so every instance shares it.
 * moveBubble reads it as an index into ViewConstants.CHENNEL and steps it toward moveIndex.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using UnityEngine;

public class BubbleView : MonoBehaviour, IPanel
{
	public static int currentChannel = 2;

	public static int lastChennel = -1;

	private bool isMove = true;

	private bool tapEnable = true;

	private IList<string> list = new List<string>();

	private float sWidth = (float)Screen.width / 10f;

	private bool stepOneEnd = false;

	private GameObject bubble;

	public BubbleAnimation _shake;

	public Transform followItem;

	private TweenPosition tweenFollow;

	private bool isChange;

	private int diffValue;

	private int moveIndex;

	private float newPlayerMove;

	private void Awake()
	{
		// followItem must be assigned before Awake runs, because its TweenPosition is cached here
		// for followBack.
		this.tweenFollow = this.followItem.GetComponent<TweenPosition>();
		BuffData.currentBuff = "normal";
		this.bubble = base.transform.GetChild(0).gameObject;
		// This is the only notice name the view asks for, so receiveNotice sees nothing else.
		this.list.Add("game_over_level");
		new MediatorCreate(this);
	}

	private void OnSwipe(SwipeGesture gesture)
	{
		if (GameMain.isStart && GameMain.isFinger)
		{
		}
	}

	private void dalayMove()
	{
		this.isMove = true;
	}

	private void OnTap(TapGesture gesture)
	{
	}

	private void OnDrag(DragGesture gesture)
	{
		if (GameMain.isStart && GameMain.isFinger)
		{
			Vector2 dragDelta = new Vector2(gesture.DeltaMove.x, gesture.DeltaMove.y);
			// The drag delta is in screen pixels and both axes are scaled by the height ratio, so
			// on a screen twice the standard height a 20 px drag moves the bubble 10 units.
			base.transform.localPosition += new Vector3(dragDelta.x * ((float)StageConstant.STANDARD_HEIGHT / (float)Screen.height), dragDelta.y * ((float)StageConstant.STANDARD_HEIGHT / (float)Screen.height), 0f);
			// The clamp treats CHENNEL[0] as the left limit and CHENNEL[4] as the right limit.
			if (base.transform.localPosition.x <= ViewConstants.CHENNEL[0])
			{
				base.transform.localPosition = new Vector3(ViewConstants.CHENNEL[0], base.transform.localPosition.y, 0f);
			}
			else if (base.transform.localPosition.x >= ViewConstants.CHENNEL[4])
			{
				base.transform.localPosition = new Vector3(ViewConstants.CHENNEL[4], base.transform.localPosition.y, 0f);
			}
			if (base.transform.localPosition.y <= -570f)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x, -570f, 0f);
			}
			else if (base.transform.localPosition.y >= 570f)
			{
				base.transform.localPosition = new Vector3(base.transform.localPosition.x, 570f, 0f);
			}
			// Horizontal drag is summed as a net amount, so left and right moves cancel out. Once
			// the total passes ±100 units, step 1 is sent a single time, and stepOneEnd stops any
			// further sums.
			if (GameData.isNewPlayer && !this.stepOneEnd)
			{
				this.newPlayerMove += dragDelta.x * ((float)StageConstant.STANDARD_WIDTH / (float)Screen.width);
				if (this.newPlayerMove < -100f || this.newPlayerMove > 100f)
				{
					this.stepOneEnd = true;
					MainFacade.instance.SendNotification("new_player_step", 1);
				}
			}
		}
	}

	/// <summary>
	/// Each call moves currentChannel one index in the direction given by the sign of diffValue,
	/// where zero counts as rightward, and springs the bubble to that channel's x. It then calls
	/// itself again after 0.05 s until currentChannel equals moveIndex, so both fields must be set
	/// before the first call.
	/// </summary>
	private void moveBubble()
	{
		if (this.diffValue < 0)
		{
			BubbleView.currentChannel--;
			SpringPosition.Begin(base.gameObject, new Vector3(ViewConstants.CHENNEL[BubbleView.currentChannel], base.transform.localPosition.y, 0f), 15f);
		}
		else
		{
			BubbleView.currentChannel++;
			SpringPosition.Begin(base.gameObject, new Vector3(ViewConstants.CHENNEL[BubbleView.currentChannel], base.transform.localPosition.y, 0f), 15f);
		}
		if (BubbleView.currentChannel != this.moveIndex)
		{
			base.Invoke("moveBubble", 0.05f);
		}
	}

	private void followBack()
	{
		// The tween starts from wherever followItem is now, so it animates back from its current
		// spot and does not jump.
		this.tweenFollow.from = this.followItem.localPosition;
		this.tweenFollow.enabled = true;
		this.tweenFollow.ResetToBeginning();
	}

	private void toNormal()
	{
		BuffData.currentBuff = "normal";
		BuffData.refreshBuff();
	}

	private void Update()
	{
	}

	public void receiveNotice(INotification notification)
	{
		string name = notification.Name;
		// The tween runs only when the notice has a null body. It keeps the current x and rises to
		// y 2000 over 2 s.
		if (name == "game_over_level" && notification.Body == null)
		{
			TweenPosition.Begin(base.gameObject, 2f, new Vector3(base.transform.localPosition.x, 2000f, 0f));
		}
	}

	public IList<string> noticeList()
	{
		return this.list;
	}

	private void fingerReturn()
	{
		// This turns finger input back on, which OnDrag checks before it moves anything.
		GameMain.isFinger = true;
	}
}

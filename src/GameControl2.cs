/*
 * Runs one brick-breaker round in Unity: touch input aims and launches a row of balls, rows of
 * boxes and pickups are generated and scrolled down, and the round ends when boxes get too close
 * to the bottom. A shot runs in order: OnPointerDown and FixedUpdate aim through CheckPointerGO,
 * OnPointerUp starts doShot, OnBallBottomTrigger collects each returning ball, and once every ball
 * is back delayAddBall turns collected pickups into balls and calls AddLineBox for the next row.
 * That row also creates the reward pickups, advances passRow and saves progress. The fields
 * shotting, readyBalls, balls and passRow are the shared state these steps check.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using System.Collections;
using System.Collections.Generic;

public class GameControl2 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
	/// <summary>
	/// Parent for live balls and temporary pickup balls; AddBall, AddTempBall and Split attach to
	/// it.
	/// </summary>
	public RectTransform ballContent;
	public RectTransform boxContent;
	public RectTransform propContent;

	/// <summary>
	/// Aiming arrow; FixedUpdate hides it whenever no valid drag is in progress.
	/// </summary>
	public ShotPointer shotPointer;

	public Text ballNumText;
	public Image flashImage;
	/// <summary>
	/// Read as ordered bottom-first: BoxHeightDelta, DoOverAnimation and DoRevive take boxes[0].Y
	/// as the lowest row.
	/// </summary>
	public List<Box2> boxes = new List<Box2>();
	public List<Prop> props = new List<Prop>();
	public List<Ball2> balls = new List<Ball2>();
	/// <summary>
	/// Balls resting at the launch point; a shot may start only when this holds every entry of
	/// balls.
	/// </summary>
	public List<Ball2> readyBalls = new List<Ball2>();
	public bool shotted;
	public bool shotting;
	public int rewardUseCount;
	public int adRewardCount;
	public int adRewardType;
	public int adRewardCD;
	public int ballThemeIndex;
	private float time;
	/// <summary>
	/// Launch point in ballContent space; after each shot it moves to where the first ball landed.
	/// </summary>
	public Vector2 shotPosition = Vector2.down * 385;
	/// <summary>
	/// Scrolls the box layer down one box height per row, e.g. start y 0 and passRow 3 gives -300.
	/// </summary>
	private float targetPos{
		get{
			return boxContentStartPos - SpacingY * passRow;
		}
	}
	private float boxContentStartPos;
	private GameObject pointerCenter;
	private Vector2 onTouchPosition;
	private bool onTouch = false;
	private float shotTime = 0;
	private Vector3 shotPower;
	private List<TempBall> tempBallList = new List<TempBall>();
	/// <summary>
	/// Ball pickups hit during the current shot; delayAddBall waits until this many temporary balls
	/// have landed.
	/// </summary>
	private int delayAddCount;
	/// <summary>
	/// Set by DoRevive and DoOver, and by DoOverAnimation when no rewarded ad is ready.
	/// </summary>
	public bool revived;
	private void OnDestroy()
	{
		BannerAbt.Close();
		TJSDK.GAEvent ("PTMS_JS");
		TJSDK.GAPageEnd ("PTMS");
		TJNormetiaAnalysis.Log("T09", "S:ball_"+(ballThemeIndex+1)+"`T:0`G:"+passRow+"`D:"+time.ToString("0")+"`P:-1");
	}
	private void Awake()
	{
		Instance = this;
		var banner = NormetiaAbtConfig<BannerAbt>.Get("game_main"); 
		banner.CheckAndShow();
		TJSDK.GAEvent ("PTMS_KS");
		TJSDK.GAPageBegin ("PTMS");
	}
	void Start ()
	{
		boxContentStartPos = boxContent.localPosition.y;
		// SelectTheme is taken as a power of two, so a value of 8 gives index 3.
		ballThemeIndex = (int)Mathf.Log (GameData.SelectTheme, 2);
		GameData.LoadGameProgress ();
		// A positive passRow after loading means a saved board was restored, so only the scroll is
		// reapplied; otherwise a new board starts, from the archive floor with one ball per row or
		// from one ball.
		if (passRow > 0) {
			boxContent.localPosition = Vector2.up * targetPos;
			View<GameView2>.Current.ShowRewardButton();
		} else {
			if (GameData.ArchiveFloor > 0) {
				passRow = GameData.ArchiveFloor;
				GameData.ArchiveFloor = 0;
				for (int i = balls.Count; i < passRow; i++) {
					AddBall (shotPosition);
				}
			} else {
				AddBall (shotPosition);
				adRewardCount = 0;
			}
			AddLineBox ();
		}
		if (passRow > 1) {
			NewPlayControl.Close();
			HighScoreRocket.Close();
		} else {
			// Random.Range(40,60) on ints yields 40 to 59, so a best score of 100 gives a target
			// of 40 to 59 rows.
			highScore = (int)(((float)GameData.MaxScore*Random.Range(40,60))/100);
			if (GameData.MaxScore > 30)
			{
				HighScoreRocket.Open(highScore);
			}
			else
			{
				NewPlayControl.Open();
			}
		}
		TJNormetiaAnalysis.Log("T08", "S:ball_"+(ballThemeIndex+1)+"`T:0");
	}
	private bool pointerRange
	{
		get{
			// Maps the mouse into a 1280-high reference space centred on 0; aiming is allowed only
			// below y 530, matching CheckPointerGO.
			return (Input.mousePosition.y / Screen.height - 0.5f) * 1280 < 530;
		}
	}
	void Update () {
		if(MyCanvas.Main.CurrentView is GameView2 && Input.GetKeyDown(KeyCode.Escape))
		{
			View<GamePauseView2>.GetInstance();
		}
	}
	void FixedUpdate ()
	{
		time+=Time.fixedDeltaTime;
		if(MyCanvas.Main.CurrentView is GameView2)
		{
			if (shotting) {
				shotTime += Time.fixedDeltaTime;
				// A shot lasting over 10 seconds of physics time shows flashImage.
				if (shotTime > 10) {
					flashImage.gameObject.SetActive (true);
				}
			}
			if (onTouch && Input.GetMouseButton (0) && pointerRange && (!shotting)) {
				if (shotting)
					return;
				CheckPointerGO ();
			} else {
				shotPointer.gameObject.SetActive (false);
			}
		}
	}
	bool CheckPointerGO ()
	{
		
		// Converts the screen position into the 720x1280 reference space used by shotPosition.
		Vector2 currentPosition = new Vector2 ((Input.mousePosition.x / Screen.width - 0.5f) * 720, (Input.mousePosition.y / Screen.height - 0.5f) * 1280);
		if(currentPosition.y > 530)
		{
			return false;
		}
		Vector3 aim = Vector3.up;
		// Aim always points upward: dragging below the launch point aims the opposite way, e.g.
		// launch (0,-385) and touch (0,-500) gives (0,115). At equal height aim stays up with
		// length 1 and fails the length test.
		if (shotPosition.y > currentPosition.y) {
			aim = shotPosition - currentPosition;
		} else if (shotPosition.y < currentPosition.y) {
			aim = currentPosition - shotPosition;
		}
		// Needs at least 30 units of drag and an angle under 85 degrees from vertical, which rules
		// out near-horizontal shots.
		if (Vector3.Angle (Vector3.up, aim) < 85 && aim.magnitude > 30) {
			// Speed is fixed at 9, so the pointer always receives (9-6)/3 = 1.
			shotPower = aim.normalized * 9f;
			shotPointer.gameObject.SetActive (true);
			shotPointer.transform.localPosition = shotPosition;
			shotPointer.transform.localRotation = Quaternion.Euler (0, 0, Mathf.Atan2 (aim.y, aim.x) * Mathf.Rad2Deg - 90);
			shotPointer.Set ((shotPower.magnitude - 6) / 3);
			ShowBallNum ();
			return true;
		} else {
			shotPointer.gameObject.SetActive (false);
			ballNumText.gameObject.SetActive (false);
			return false;
		}
	}
	void ShowBallNum()
	{
		ballNumText.gameObject.SetActive (true);
		ballNumText.transform.localPosition = shotPosition + Vector2.up * 50;
		ballNumText.text = "x" + readyBalls.Count;
	}
	IEnumerator doShot (Vector3 dir)
	{
		NewPlayControl.OnOneShotStart ();
		View<GameView2>.Current.HideRewardButton();
		shotted = true;
		shotting = true;
		shotTime = 0;
		int count = balls.Count;
		// Iterates a copy, letting balls change while the coroutine waits; balls leave 0.1 seconds
		// apart and the label counts down.
		foreach (Ball2 item in balls.ToArray()) {
			item.rb2D.velocity = dir;
			readyBalls.Remove (item);
			ballNumText.text = "x" +(--count);
			yield return new WaitForSeconds (0.1f);
		}
		ballNumText.gameObject.SetActive (false);
	}
	public void FlashSpeed()
	{
		// Sped-up time stays until every ball has returned, when OnBallBottomTrigger sets it back
		// to 1.
		Time.timeScale = 5f;
	}
	public void OnBallBottomTrigger()
	{
		Ball2 ball = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<Ball2>();
		if (ball != null && !readyBalls.Contains(ball))
		{
			// A popped-up ball bounces off the bottom once, mirrored upward, and is not collected.
			if(ball.popUp)
			{
				ball.popUp = false;
				ball.Refresh();
				ball.rb2D.velocity = Vector2.Reflect(ball.lastVelocity,Vector2.up);
			}
			else
			{
				// Split copies are removed from balls, so they are never counted in the
				// all-returned check.
				if(ball.isFaker)
				{
					balls.Remove(ball);
					ball.FadeOut();
				}
				else
				{
					// The first real ball to land becomes the new launch point; later ones slide
					// to it over 0.3 seconds.
					if (shotted) {
						shotPosition = ball.transform.localPosition;
						shotted = false;
					} else {
						ball.transform.DOLocalMove (shotPosition, 0.3f);
					}
					ball.rb2D.velocity = Vector2.zero;
					readyBalls.Add (ball);
					ball.Calm();
				}
				// All balls are back, so the shot is wrapped up by delayAddBall.
				if (readyBalls.Count == balls.Count) {
					StartCoroutine (delayAddBall());
					Time.timeScale = 1f;
					shotTime = 0;
					flashImage.gameObject.SetActive (false);
				}
			}

		}
		TempBall temp = ColliderMessage.TriggerCollision2D.gameObject.GetComponent<TempBall>();
		// Temporary pickup balls stop where they land and are counted once each.
		if(temp != null && tempBallList.IndexOf(temp)<0)
		{
			temp.rb2D.velocity = Vector2.zero;
			tempBallList.Add(temp);
		}
	}
	public void OnPropTrigger(Prop.PropType pt, Vector3 pos)
	{
		switch(pt)
		{
		case Prop.PropType.Ball:
			// Counted now but converted into a real ball only after the shot ends.
			delayAddCount++;
			AddTempBall(boxContent.localPosition + pos);
			break;
		case Prop.PropType.Coin:
			GameData.Coin++;
			TJNormetiaAnalysis.Log("T0R", "T:0`E:games_coins`C:"+(GameData.Coin-1)+"`A:"+GameData.Coin+"`O:0");

			break;
		}
	}
	IEnumerator delayAddBall()
	{
		// Polls once per frame until every temporary ball hit this shot has landed; with none, the
		// loop is skipped.
		while(delayAddCount>0)
		{
			yield return 1;
			if(delayAddCount == tempBallList.Count)
			{
				foreach(TempBall t in tempBallList)
				{
					t.transform.DOLocalMove(shotPosition, 0.3f);
				}
				yield return new WaitForSeconds(0.3f);
				foreach(TempBall t in tempBallList)
				{
					AddBall(shotPosition);
					Destroy(t.gameObject);
				}
				PrefabManager.New("AddBallTag").GetComponent<AddBallTag>().Set(transform, shotPosition + Vector2.up * 50, "+"+delayAddCount);
				tempBallList.Clear();
				delayAddCount = 0;
			}
		}
		shotting = false;
		shotTime = 0;
		flashImage.gameObject.SetActive (false);
		NewPlayControl.OnOneShotEnd ();
		// With the bottom box row 6 or more rows below passRow the game ends, e.g. passRow 10 and
		// boxes[0].Y 4.
		if (BoxHeightDelta < 6)
		{
			AddLineBox();
		}
		else
		{
			Debug.Log("game over!");
			enabled = false;
			// Publishes the final row count through the static Score.
			Score = score;
			StartCoroutine(DoOverAnimation());
		}
	}
	IEnumerator DoOverAnimation()
	{
		// Disables the bottom row, adds one more row, then drops the bottom boxes 20 units before
		// the settlement view opens.
		int bottom = boxes[0].Y;
		List<Box2> ground = new List<Box2>();
		foreach(Box2 b in boxes)
		{
			if(b.Y == bottom)
			{
				b.Enable = false;
				ground.Add(b);
			}
		}
		AddLineBox();
		View<GameView2>.Current.HideRewardButton();
		yield return new WaitForSeconds(0.5f);
		foreach(Box2 b in ground)
		{
			b.transform.DOLocalMoveY(b.transform.localPosition.y - 20f, 0.3f);
		}
		Timer.DelayToDo(this,()=>SoundManager.Play(SoundManager.SoundType.gameover2, 1),0.3f);
		yield return new WaitForSeconds(0.5f);
		if (!Polymer.PolyADSDK.isRewardReady ()) {
			revived = true;
		}
		View<GameSettlementView2>.GetInstance();
		// Clears saved progress so the next round starts fresh.
		GameData.ClearGameProgress();
	}
	public void DoOver()
	{
		// Ends the round with no revive: the board drops, every box bombs and the settlement view
		// opens 0.5 seconds later.
		enabled = false;
		revived = true;
		boxContent.DOLocalMoveY(boxContent.localPosition.y - 50f, 0.2f).OnComplete(()=>{
			foreach(Box2 b in boxes)
			{
				b.Bomb();
			}
			SoundManager.Play(SoundManager.SoundType.fall, 1);
			Timer.DelayToDo(()=>View<GameSettlementView2>.GetInstance(),0.5f);
		});
	}
	public void DoRevive()
	{
		enabled = true;
		revived = true;
		// Revive clears the two lowest rows, those with Y below bottom+2.
		int bottom = boxes[0].Y;
		foreach(Box2 b in boxes)
		{
			if(b.Y < bottom+2)
			{
				b.Bomb();
			}
		}
		StartCoroutine(delaySave());
	}
	IEnumerator delaySave()
	{
		// Saves one frame later, after the bombed boxes have had a frame to update.
		yield return 1;
		GameData.SaveGameProgress();
	}
	public void AddTempBall(Vector3 pos)
	{
		TempBall ball = PrefabManager.New("TempBall").GetComponent<TempBall>();
		ball.transform.SetParent (ballContent, false);
		ball.transform.localPosition = pos;
		// Pickup balls pop upward at speed 3 before falling back to the bottom.
		ball.rb2D.velocity = Vector2.up*3;
	}
	public void AddBall(Vector3 pos)
	{
		Ball2 ball = Ball2.Create();
		balls.Add (ball);
		// New balls are ready at once, so they count toward the all-returned check.
		readyBalls.Add(ball);
		ball.transform.SetParent (ballContent, false);
		ball.transform.localPosition = pos;
	}
	private const float SpacingX = 100f; // 100 is the width of a Box
	private const float SpacingY = 100f; // 100 is the height of a Box
	/// <summary>
	/// Per-row scratch data: seven slots, a shuffled column for each slot, and the item put there.
	/// </summary>
	RowItem[] tempRowItems;
	int[] tempRowBoxesPos;
	Box2[] tempRowBoxes;
	public void SetItems(){
		// Pickups appear only while passRow exceeds the ball count. A ball pickup goes in the
		// first or last empty slot (Range(0,10)>5 is 40%), then half the time a coin does the
		// same.
		if (passRow > balls.Count) {
			if (Random.Range (0, 10) > 5) {
				for (int i = 0; i < tempRowItems.Length; i++) {
					if (tempRowItems [i] == null) {
						tempRowItems [i] = AddProp (tempRowBoxesPos[i], Prop.PropType.Ball);
						break;
					}
				}
			} else {
				for (int i = tempRowItems.Length - 1; i >= 0; i--) {
					if (tempRowItems [i] == null) {
						tempRowItems [i] = AddProp (tempRowBoxesPos[i], Prop.PropType.Ball);
						break;
					}
				}
			}
			if (Random.Range (0, 10) >= 5) {
				if (Random.Range (0, 10) >= 5) {
					for (int i = 0; i < tempRowItems.Length; i++) {
						if (tempRowItems [i] == null) {
							tempRowItems [i] = AddProp (tempRowBoxesPos[i], Prop.PropType.Coin);
							break;
						}
					}
				} else {
					for (int i = tempRowItems.Length - 1; i >= 0; i--) {
						if (tempRowItems [i] == null) {
							tempRowItems [i] = AddProp (tempRowBoxesPos[i], Prop.PropType.Coin);
							break;
						}
					}
				}
			}
		}
		// From row 3 on, 60% of the time refills empty slots among the first three with boxes;
		// position is reset for ReturnUniqueNum.
		if (passRow > 2 && (Random.Range (0, 10) >= 4)) {
			position = 0;
			for (int i = 0; i < 3; i++) {
				if (tempRowItems [i] == null) {
					tempRowItems [i] = AddBox (tempRowBoxesPos[i], passRow);
				}
			}
		}
	}
	void ManageDifficulty ()
	{
		int removeCount = 0;
		// 60% of rows try 4 to 6 removals, the rest 1 to 5. Each try tests a random slot and, if
		// empty, one more, so at most that many boxes go.
		if (Random.Range (0, 10) >= 4) {
			removeCount = Random.Range (4, 7);
		} else {
			removeCount = Random.Range (1, 6);
		}
		for (int j = 0; j < removeCount; j++) {
			int index = Random.Range (0, tempRowItems.Length);
			if (tempRowItems [index] != null) {
				tempRowItems [index].Remove ();
				tempRowItems [index] = null;
			} else {
				index = Random.Range (0, tempRowItems.Length);
				if (tempRowItems [index] != null) {
					tempRowItems [index].Remove ();

					tempRowItems [index] = null;
				}
			}
		}
		SetItems ();
	}
	public int[] usedUpnums;
	int position = 0;
	int uniqueNum;
	public int passRow;
	public int round;
	public int score;
	public int combo;
	private bool nextMu = false;
	public ArchiveFlag archiveFlag;
	int diffNum = 1;
	public bool berserker = false;
	int highScore;
	public int ReturnUniqueNum (int min, int max){
		// Draws from min up to max-1, skipping the three stored values, then stores the result at
		// position, which SetItems resets to 0. usedUpnums needs at least three entries.
		uniqueNum = Random.Range (min, max);
		while (uniqueNum == usedUpnums [0] || uniqueNum == usedUpnums [1]|| uniqueNum == usedUpnums [2]) 
		{
			uniqueNum = Random.Range (min, max);
		}

		usedUpnums [position] = uniqueNum;
		position++;
		return uniqueNum;
	}
	public void AddArchiveFlag(int y)
	{
		// No flag while resuming from an archive floor.
		if (GameData.ArchiveFloor > 0) {
			return;
		}
		archiveFlag = PrefabManager.New("ArchiveFlag").GetComponent<ArchiveFlag>();
		archiveFlag.transform.SetParent(boxContent,false);
		// Placed at the row height used by AddBox, relative to boxContent.
		archiveFlag.transform.localPosition = Vector3.up * SpacingY * (4+y);
		archiveFlag.Y = y;
	}
    public void AddLineBox()
    {
        passRow++;
		if(GameData.NextArchiveFlagFloor>0 && passRow == GameData.NextArchiveFlagFloor)
		{
			//存档楼层
			AddArchiveFlag(passRow);
			GameData.NextArchiveFlagFloor = 0;
			// Archive floors get no boxes, only a ball pickup in column 6.
			AddProp(6,Prop.PropType.Ball);
		}
		else
		{
			tempRowItems = new RowItem [7];
			score = passRow;
			List<int> arr = new List<int> {
				0,1,2,3,4,5,6
			};
			//generate random number
			for (int i =0; i<arr.Count;i++){
				int randomIndex = Random.Range(0, arr.Count); 
				int temp = arr[i];
				arr[i] = arr[randomIndex];
				arr[randomIndex] = temp;
			}
			tempRowBoxesPos = arr.ToArray();
			// The start index alternates 0 and 1, so every other row leaves slot 0 free; a box
			// gets double HP when Range(0,10) is 8 or 9 (20%).
			for (int i = diffNum++%2; i < tempRowItems.Length; i++) {
				if (Random.Range (0, 10) > 7) {
					tempRowItems [i] = AddBox (tempRowBoxesPos[i],passRow*2);
				} else {					
					tempRowItems [i] = AddBox (tempRowBoxesPos[i], passRow);
				}
			}
			ManageDifficulty ();
		}
		HighScoreRocket.MoveDown();
		// Stops any running scroll so the new target takes over; progress is saved only if the
		// round is still running when it finishes.
		boxContent.DOKill (false);
		boxContent.DOLocalMoveY (targetPos, 0.5f).OnComplete(()=>{if(enabled) GameData.SaveGameProgress();});
		foreach(Prop p in props)
		{
			// Props more than seven rows old or already hit are removed.
			if(passRow - p.Y > 7 || p.hitCount>0)
			{
				p.FadeOut();
			}
		}
		if(archiveFlag)
		{
			archiveFlag.MoveDown();
		}
		propContent.transform.SetAsLastSibling ();
		if(passRow>1) SoundManager.Play (SoundManager.SoundType.marimba, 1);
		View<GameView2>.Current.ShowRewardButton();
		berserker = false;
		// At passRow 30 the tip is shown, and from 31 on it is hidden.
		if(passRow >= 30)
		{
			UnlockRocketTip.ShowTip(new Vector3(0, (SpacingY*(4+passRow) + 50), 0));
			if(passRow >= 31)
			{
				UnlockRocketTip.HideTip();
			}
		}
    }
	public Prop AddProp(int pos, Prop.PropType pt)
	{
		Prop p = Prop.Create(pt);
		p.transform.SetParent(propContent, false);
		// Column 0 sits at x 300 and column 6 at x -300; row r sits at y 100*(4+r).
		p.transform.localPosition = Vector3.up * SpacingY * (4+passRow) + Vector3.right * SpacingX * (3 - pos);
		p.X = pos;
		p.Y = passRow;
		return p;
	}
	public Box2 AddBox(int pos, int hp)
	{
		Box2 box = PrefabManager.New("Box2").GetComponent<Box2>();
		box.transform.SetParent(boxContent, false);
		box.transform.localPosition = Vector3.up * SpacingY * (4+passRow) + Vector3.right * SpacingX * (3 - pos);
		box.Y = passRow;
		box.X = pos;
		box.SetHP(hp);
		return box;
	}
	public void OnPointerDown (PointerEventData eventData)
	{
		if (pointerRange && (!shotting)) {
			onTouch = true;
			if (readyBalls.Count > 0)
				shotPosition = readyBalls [0].transform.localPosition;
			CheckPointerGO ();
		}
	}

	public void OnPointerUp (PointerEventData eventData)
	{
		// A shot fires only when every ball is back and the release is a valid aim.
		if (!shotting && (readyBalls.Count == balls.Count) && pointerRange && onTouch && CheckPointerGO ()) {
			StartCoroutine (doShot (shotPower));
		}
		Destroy (pointerCenter);
		onTouch = false;
	}
    public int BoxHeightDelta
    {
        get
        {
            if (boxes.Count > 0)
            {
                return passRow - boxes[0].Y;
            }
            return 0;
        }
    }
    public static int Pos2Row(Vector2 pos)
    {
        // Inverse of the AddBox layout with rounding to the nearest cell, e.g. y 700 gives
        // (int)(7.5)-4 = 3.
        return (int)(pos.y / SpacingY + (pos.y > 0 ? 0.5f : -0.5f)) - 4;
    }
    public static int Pos2Col(Vector2 pos)
    {
        // Rounds x to a column, e.g. x 300 gives 3-(int)(3.5) = 0 and x -300 gives 6.
        return 3 - (int)(pos.x / SpacingX + (pos.x > 0 ? 0.5f : -0.5f));
    }
    public void ClearRow(int y)
    {
        Debug.Log("ClearRow = " + y);
        foreach (Box2 b in boxes)
        {
            if (b.Y == y)
            {
                // Each box in the row, or the column in ClearCol, takes 1 damage.
                b.DoDamage(1);
            }
        }
    }
    public void ClearCol(int x)
    {
        Debug.Log("ClearCol = " + x);
        foreach (Box2 b in boxes)
        {
            if (b.X == x)
            {
                b.DoDamage(1);
            }
        }
    }
	public void Scatter(Ball2 ball)
	{
		// Keeps the speed and sends the ball upward within 30 degrees either side of vertical.
		ball.rb2D.velocity = (Quaternion.Euler(0,0,(Random.value-0.5f)*60) * Vector2.up) * ball.rb2D.velocity.magnitude;
	}
	public void PopUp(Ball2 ball)
	{
		ball.ballImage.color = Color.green;
		ball.popUp = true;
	}
	private static Color BallColor = Color.red;
	/// <summary>
	/// The copy is marked as a faker, so it fades out at the bottom instead of joining the ready
	/// balls.
	/// </summary>
	public void Split(Ball2 ball, Prop prop)
	{
		Ball2 b = Ball2.Create();
		balls.Add(b);
		b.isFaker = true;
		b.transform.SetParent(ballContent, false);
		b.transform.position = prop.transform.position;
		b.ballImage.color = Color.red;
		// Turns between 0 and 29 whole degrees, with Range(0,2)*2-1 picking the side.
		float angle = Random.Range(0,30)*(Random.Range(0,2)*2-1);
		b.rb2D.velocity = Quaternion.Euler(0,0,angle) * ball.rb2D.velocity;
	}
	public void CheckAddScatter(Ball2 ball)
	{
		// Only a ball moving almost horizontally, vertical speed under 0.6, gets a scatter prop in
		// its row.
		if(Mathf.Abs(ball.rb2D.velocity.y)<0.6f)
		{
			int row1 = Pos2Row(ball.transform.localPosition);
			// The row from Pos2Row is relative to the scrolled board, so passRow is added to get
			// the board row.
			int row = passRow + row1;
			// Column 6 (x -300) when moving right, otherwise column 0 (x 300).
			int pos = ball.rb2D.velocity.x>0?6:0;
			// Skipped far below the board and where a prop already stands in that cell.
			if(row1 > -8 && !props.Find(item=>item.X == pos && item.Y == row))
			{
				Prop p = Prop.Create(Prop.PropType.Scatter);
				p.transform.SetParent(propContent, false);
				p.transform.localPosition = Vector3.up * SpacingY * (4+row) + Vector3.right * SpacingX * (3 - pos);
				p.X = pos;
				p.Y = row;
			}
		}
	}
	public Prop AddProp(int x, int y, Prop.PropType pt)
	{
		Prop p = Prop.Create(pt);
		p.transform.SetParent(propContent, false);
		p.transform.localPosition = Vector3.up * SpacingY * (4+y) + Vector3.right * SpacingX * (3 - x);
		p.X = x;
		p.Y = y;
		return p;
	}
	public void ADRewardProp(int type=-1)
	{
		CallBackInfo info = new CallBackInfo();
		// The first reward is free with NoAds or else needs a rewarded ad, and the second always
		// needs one. After that the three rewards are used through rewardUseCount bits, bought for
		// one dollar while adRewardCount is under 3.
		switch(adRewardCount)
		{
		case 0:
			if(GameData.NoAds)
			{
				GetRewardProp(adRewardType);
				adRewardCD = 0;
				adRewardCount++;
				View<GameView2>.Current.HideRewardButton();
			}
			else
			{
				info.Add (CallBackManager.ADResult.发放奖励,()=>{
					GetRewardProp(adRewardType);
					adRewardCD = 0;
					adRewardCount++;
					View<GameView2>.Current.HideRewardButton();
				});
				info.Add (CallBackManager.ADResult.没有广告,()=>{
					TJSDK.ShowMessage("No ADS!");
				});
				TJSDK.ShowIncentivized (info, "game_skip");
			}
			break;
		case 1:
			info.Add (CallBackManager.ADResult.发放奖励,()=>{
				GetRewardProp(adRewardType);
				adRewardCD = 0;
				adRewardCount++;
				View<GameView2>.Current.HideRewardButton();
			});
			info.Add (CallBackManager.ADResult.没有广告,()=>{
				TJSDK.ShowMessage("No ADS!");
			});
			TJSDK.ShowIncentivized (info, "game_skip");
			break;
		default:
			if(rewardUseCount > 0)
			{
				GetRewardProp(type);
				// Clears the used type's bit, e.g. 7 with type 1 gives 5.
				rewardUseCount &= ~(1 << type);
				View<GameView2>.Current.HideRewardButton(type);
			}
			else if(adRewardCount < 3)
			{
				info.Add(CallBackManager.PayResult.成功,()=>{
					adRewardCD = 0;
					adRewardCount++;
					// Success sets bits 0 to 2, one use for each of the three reward types.
					rewardUseCount = 7;
					View<GameView2>.Current.ShowRewardButton();
				});
				info.Add(CallBackManager.PayResult.成功, ProtectImage.Sub);
				info.Add(CallBackManager.PayResult.失败, ProtectImage.Sub);
				info.Add(CallBackManager.PayResult.错误, ProtectImage.Sub);
				// Add is paired with a Sub registered for every purchase result.
				ProtectImage.Add(true);
				TJIAP.Purchase(TJIAP.PurchaseType.道具1Dollar, info);
				TJNormetiaAnalysis.Log("T0D", "T:0`S:game`I:tool_pay");
				TJNormetiaAnalysis.Log("T0E", "T:0`S:game`I:tool_pay`M:1`C:"+GameData.Coin);
			}
			break;
		}

	}
	void GetRewardProp(int type)
	{
		switch(type)
		{
		case 0:
			// Scans the seven newest rows, passRow-6 to passRow, and for each one holding a box
			// places a random prop type, values 3 to 7, in a shuffled cell free of both props and
			// boxes.
			for (int i = passRow-6; i <= passRow; i++) {
				if(boxes.Find(item=>item.Y == i))
				{
					int [] pos = new int[]{0,1,2,3,4,5,6};
					for (int k = 0; k < pos.Length; k++) 
					{
						int randomIndex = Random.Range(0, 7); 
						int temp = pos[k];
						pos[k] = pos[randomIndex];
						pos[randomIndex] = temp;
					}
					for (int j = 0; j < 7; j++) {
						if (!props.Find (item => item.Y == i && item.X == pos [j])
						   && !boxes.Find (item => item.Y == i && item.X == pos [j])) {
							AddProp (pos [j], i, (Prop.PropType)(3+Random.Range(0, 5)));
							break;
						}
					}
				}
			}
			break;
		case 1:
			balls[0].ToPower();
			break;
		case 2:
			// Lasts until the next AddLineBox clears it.
			berserker = true;
			break;
		}
	}
	public void ToHighScore()
	{
		foreach(Box2 b in boxes)
		{
			b.Bomb();
		}
		foreach(Prop p in props)
		{
			p.FadeOut();
		}
		Timer.DelayToDo(this, ()=>{
			// After 0.9 seconds the board jumps to highScore, adding three rows so passRow ends at
			// highScore+3, and balls are topped up to highScore.
			passRow = highScore;
			AddLineBox();
			AddLineBox();
			AddLineBox();
			for (int i = balls.Count; i < highScore; i++) {
				AddBall (shotPosition);
			}
		},0.9f);
	}
	public static GameControl2 Instance = null;
	public static int Score = 0;
}

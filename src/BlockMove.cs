/*
 * Scrolls a ring of eight platform blocks left every frame. Any block that falls more than 40
 * units behind the ball is recycled: it is placed just past the block before it in the ring, so
 * block 0 follows block 7 and block i follows block i-1. Each recycle rerolls the block's width
 * and gap, can reroll its height from the previous block, and may flip its tag between Ice and
 * Fire, showing the renderer from the parallel ice, fire and stone arrays at the same index.
 * Difficulty settings step up in six-second zones of Time.timeSinceLevelLoad. After the blocks
 * move, playerPoints reads CircleJump's static ball position, ball height and per-block hit flags,
 * adds points, and spawns bonus prefabs; each recycle arms its block for one award.
 */
using UnityEngine;

[System.Serializable]
#pragma warning disable CS0169
public class BlockMove : MonoBehaviour
{
    /// <summary>
    /// Indexes 0 to 7 of blockArray, iceArray, fireArray and stoneArray describe the same slot: the
    /// moving block and the three renderers that show its current look.
    /// </summary>
    private GameObject[] blockArray;
    private GameObject[] iceArray;
    private GameObject[] fireArray;
    private GameObject[] stoneArray;
    private float blockSpacing = 15f;

    private GameObject block;
    /// <summary>
    /// When true, blockSpeedIncrease writes 0 instead of the zone speed. Update calls it every
    /// frame after the first second, so blocks stop within one frame of this being set.
    /// </summary>
    public static bool noBlockSpeed = false;

    /// <summary>
    /// Horizontal speed fed to Translate; negative values move blocks toward -x. It is static and
    /// public, so it is shared with other classes, and Start resets it because statics keep their
    /// values across scene loads.
    /// </summary>
    public static int blockSpeed = -24;
    /// <summary>
    /// Each color field toggles between 1 and -1 when its block passes the switch roll: -1 means
    /// the Fire look and tag, 1 means the Ice look and tag.
    /// </summary>
    public static int blockOneColor = 1;
    public static int blockTwoColor = 1;
    public static int blockThreeColor = 1;
    public static int blockFourColor = 1;
    public static int blockFiveColor = 1;
    public static int blockSixColor = 1;
    public static int blockSevenColor = 1;
    public static int blockEightColor = 1;
    public static int blockNineColor = 1;
    public static int blockTenColor = 1;
    /// <summary>
    /// Percent-style threshold for the Ice/Fire flip on recycle. Update overwrites it every frame
    /// from the active zone.
    /// </summary>
    public static int switchRate = 20;
    public static bool isFlat = true;

    /// <summary>
    /// Armed when the matching block is recycled and cleared when that block pays out in
    /// playerPoints, which limits each block to one base point per recycle.
    /// </summary>
    private bool block0Points = false;
    private bool block1Points = false;
    private bool block2Points = false;
    private bool block3Points = false;
    private bool block4Points = false;
    private bool block5Points = false;
    private bool block6Points = false;
    private bool block7Points = false;

    /// <summary>
    /// True until the matching block is first recycled. That first recycle moves the block from
    /// Neutral to Ice and clears the matching CircleJump hit flag, exactly once per slot.
    /// </summary>
    private bool switchNeutralOne = true;
    private bool switchNeutralTwo = true;
    private bool switchNeutralThree = true;
    private bool switchNeutralFour = true;
    private bool switchNeutralFive = true;
    private bool switchNeutralSix = true;
    private bool switchNeutralSeven = true;
    private bool switchNeutralEight = true;

    private float blockHeight;
    /// <summary>
    /// Largest rise allowed above the previous block when heights are rerolled; it feeds the inner
    /// clamp that sets the ceiling.
    /// </summary>
    private float heightDeviation = 10;


    /// <summary>
    /// Upper limit on the height ceiling. Its declared value is 0, so the inner clamp in the height
    /// step can only yield 0.
    /// </summary>
    private int maxBlockHeight;

    /// <summary>
    /// blockGap and blockSize are rerolled every frame from the current zone's ranges. A recycled
    /// block takes whatever values are current at that moment.
    /// </summary>
    private int blockGap;
    /// <summary>
    /// Height rerolls only happen once timeSinceLevelLoad exceeds this many seconds; at its
    /// declared 0 they run from the first frame.
    /// </summary>
    private int heightTime;
    /// <summary>
    /// No zone logic or recycling runs until the level has been loaded for more than this many
    /// seconds. Until then blocks only scroll at the speed Start set.
    /// </summary>
    private int startGameTime = 1;

    /// <summary>
    /// Zone boundaries in seconds since level load, spaced 6 apart. Comparisons are strict on both
    /// sides, so exactly 6.0, 12.0 and so on match no zone, and the previous frame's settings carry
    /// over for that frame.
    /// </summary>
    private int zoneZero;
    private int blockSize = 15;
    private int zoneOne= 6;
    private int zoneTwo = 12;
    private int zoneThree = 18;
    private int zoneFour = 24;
    private int zoneFive = 30;
    private int zoneSix = 36;
    private int zoneSeven = 42;
    private int zoneEight = 48;
    private int zoneNine = 54;
    private int zoneTen = 60;

    /// <summary>
    /// jumpOut, limitFirstBlockPoints and limitSecondBlockPoints are instance fields. They start
    /// fresh for each scene load because Start creates no new values for the last two.
    /// </summary>
    private bool jumpOut = false;
    /// <summary>
    /// While true, block 0's first payout skips both bonus checks. limitSecondBlockPoints does the
    /// same for block 1, but only for the +5 check.
    /// </summary>
    private bool limitFirstBlockPoints = true;
    private bool limitSecondBlockPoints = true;

    /// <summary>
    /// Prefabs spawned by twoPoints and threePoints at a fixed spot; they must be assigned in the
    /// Inspector before any bonus fires.
    /// </summary>
    public GameObject twoBonusPoints;
    public GameObject threeBonusPoints;

    public AudioClip bonusSound;

    public void Awake()
    {
       // Awake runs before Start, so the source stays silent until Start has read the MuteSound
       // preference.
       GetComponent<AudioSource>().mute = true;
    }

    public void Start()
    {
        // MuteSound equal to 1 leaves the source muted and never calls Play. Any other stored
        // value, or a missing key, starts playback and unmutes.
        if (PlayerPrefs.HasKey("MuteSound"))
        {
            if (PlayerPrefs.GetInt("MuteSound") == 1)
            {
                GetComponent<AudioSource>().mute = true;
            }
            else
            {
                GetComponent<AudioSource>().Play();
                GetComponent<AudioSource>().mute = false;
            }
        }
        else
        {
            GetComponent<AudioSource>().Play();
            GetComponent<AudioSource>().mute = false;
        }

        // These statics are public and shared, so they are reset here each time the scene starts,
        // undoing changes from a previous run or from other classes.
        noBlockSpeed = false;
        blockSpeed = -24;
        blockSpacing = 15;
        switchRate = 20;
        isFlat = true;
        jumpOut = false;

        // Only the eight colors used by the blocks are reset. Each starts at 1, so the first flip
        // turns its block to Fire.
        blockOneColor = 1;
        blockTwoColor = 1;
        blockThreeColor = 1;
        blockFourColor = 1;
        blockFiveColor = 1;
        blockSixColor = 1;
        blockSevenColor = 1;
        blockEightColor = 1;


        // GameObject.Find returns only active objects, by exact name. The scene must contain all
        // 32 named objects, or the GetComponent calls below fail on a null entry.
        blockArray = new GameObject[8];
        blockArray[0] = GameObject.Find("BlockOne");
        blockArray[1] = GameObject.Find("BlockTwo");
        blockArray[2] = GameObject.Find("BlockThree");
        blockArray[3] = GameObject.Find("BlockFour");
        blockArray[4] = GameObject.Find("BlockFive");
        blockArray[5] = GameObject.Find("BlockSix");
        blockArray[6] = GameObject.Find("BlockSeven");
        blockArray[7] = GameObject.Find("BlockEight");

        iceArray = new GameObject[8];

        iceArray[0] = GameObject.Find("IceBlock1");
        iceArray[1] = GameObject.Find("IceBlock2");
        iceArray[2] = GameObject.Find("IceBlock3");
        iceArray[3] = GameObject.Find("IceBlock4");
        iceArray[4] = GameObject.Find("IceBlock5");
        iceArray[5] = GameObject.Find("IceBlock6");
        iceArray[6] = GameObject.Find("IceBlock7");
        iceArray[7] = GameObject.Find("IceBlock8");

        // Every slot starts showing only its stone renderer, with ice and fire hidden, to match
        // the Neutral tag set below.
        iceArray[0].GetComponent<Renderer>().enabled = false;
        iceArray[1].GetComponent<Renderer>().enabled = false;
        iceArray[2].GetComponent<Renderer>().enabled = false;
        iceArray[3].GetComponent<Renderer>().enabled = false;
        iceArray[4].GetComponent<Renderer>().enabled = false;
        iceArray[5].GetComponent<Renderer>().enabled = false;
        iceArray[6].GetComponent<Renderer>().enabled = false;
        iceArray[7].GetComponent<Renderer>().enabled = false;

        fireArray = new GameObject[8];

        fireArray[0] = GameObject.Find("FireBlock1");
        fireArray[1] = GameObject.Find("FireBlock2");
        fireArray[2] = GameObject.Find("FireBlock3");
        fireArray[3] = GameObject.Find("FireBlock4");
        fireArray[4] = GameObject.Find("FireBlock5");
        fireArray[5] = GameObject.Find("FireBlock6");
        fireArray[6] = GameObject.Find("FireBlock7");
        fireArray[7] = GameObject.Find("FireBlock8");

        fireArray[0].GetComponent<Renderer>().enabled = false;
        fireArray[1].GetComponent<Renderer>().enabled = false;
        fireArray[2].GetComponent<Renderer>().enabled = false;
        fireArray[3].GetComponent<Renderer>().enabled = false;
        fireArray[4].GetComponent<Renderer>().enabled = false;
        fireArray[5].GetComponent<Renderer>().enabled = false;
        fireArray[6].GetComponent<Renderer>().enabled = false;
        fireArray[7].GetComponent<Renderer>().enabled = false;

        stoneArray = new GameObject[8];

        stoneArray[0] = GameObject.Find("StoneBlock1");
        stoneArray[1] = GameObject.Find("StoneBlock2");
        stoneArray[2] = GameObject.Find("StoneBlock3");
        stoneArray[3] = GameObject.Find("StoneBlock4");
        stoneArray[4] = GameObject.Find("StoneBlock5");
        stoneArray[5] = GameObject.Find("StoneBlock6");
        stoneArray[6] = GameObject.Find("StoneBlock7");
        stoneArray[7] = GameObject.Find("StoneBlock8");

        stoneArray[0].GetComponent<Renderer>().enabled = true;
        stoneArray[1].GetComponent<Renderer>().enabled = true;
        stoneArray[2].GetComponent<Renderer>().enabled = true;
        stoneArray[3].GetComponent<Renderer>().enabled = true;
        stoneArray[4].GetComponent<Renderer>().enabled = true;
        stoneArray[5].GetComponent<Renderer>().enabled = true;
        stoneArray[6].GetComponent<Renderer>().enabled = true;
        stoneArray[7].GetComponent<Renderer>().enabled = true;

        // Neutral blocks never score in playerPoints. A block leaves Neutral the first time it is
        // recycled.
        blockArray[0].tag = "Neutral";
        blockArray[1].tag = "Neutral";
        blockArray[2].tag = "Neutral";
        blockArray[3].tag = "Neutral";
        blockArray[4].tag = "Neutral";
        blockArray[5].tag = "Neutral";
        blockArray[6].tag = "Neutral";
        blockArray[7].tag = "Neutral";

        // Clears any armed payouts, so nothing scores before a block has been recycled at least
        // once.
        block0Points = false;
        block1Points = false;
        block2Points = false;
        block3Points = false;
        block4Points = false;
        block5Points = false;
        block6Points = false;
        block7Points = false;

    }

    public void Update()
    {
        // Translate uses local space by default, and speed times deltaTime keeps movement
        // frame-rate independent. This runs before the zone logic, so this frame's move uses the
        // speed chosen last frame; for example, -26 at 60 fps moves about 0.43 units per frame.
        blockArray[0].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[1].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[2].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[3].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[4].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[5].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[6].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);
        blockArray[7].transform.Translate(blockSpeed * Time.deltaTime, 0, 0);

        // During the first second blocks still scroll at Start's -24, but no zone, recycle or flip
        // runs.
        if (Time.timeSinceLevelLoad > startGameTime)
        {

    // Each zone sets speed, switch chance, gap range and width range. Random.Range with ints
    // excludes the max, so Random.Range(8, 20) gives 8 to 19 and Random.Range(13, 15) gives only
    // 13 or 14.
    if (Time.timeSinceLevelLoad > zoneZero && Time.timeSinceLevelLoad < zoneOne) {
        blockSpeedIncrease(-26);
        switchRate = 30;
        blockGap = Random.Range(8, 20);
        blockSize = Random.Range(13, 15);
    }

    if (Time.timeSinceLevelLoad > zoneOne && Time.timeSinceLevelLoad < zoneTwo) {
        blockSpeedIncrease(-27);
        switchRate = 30;
        blockGap = Random.Range(10, 20);
        blockSize = Random.Range(13, 15);
    }
    if (Time.timeSinceLevelLoad > zoneTwo && Time.timeSinceLevelLoad < zoneThree) {
        blockSpeedIncrease(-28);
        switchRate = 50;
        blockGap = Random.Range(12, 20);
        blockSize = Random.Range(11, 15);
    }

    if (Time.timeSinceLevelLoad > zoneThree && Time.timeSinceLevelLoad < zoneFour) {
        blockSpeedIncrease(-29);
        switchRate = 50;
        blockGap = Random.Range(10, 22);
        blockSize = Random.Range(11, 15);
    }

    // From here on the gap and width ranges widen downward. In the final zone the width can fall
    // to 4 and the gap to 4, while speed is held at -32.
    if (Time.timeSinceLevelLoad > zoneFour && Time.timeSinceLevelLoad < zoneFive) {
        blockSpeedIncrease(-30);
        switchRate = 70;
        blockGap = Random.Range(8, 22);
        blockSize = Random.Range(10, 15);
    }

    if (Time.timeSinceLevelLoad > zoneFive && Time.timeSinceLevelLoad < zoneSix) {
        blockSpeedIncrease(-30);
        switchRate = 70;
        blockGap = Random.Range(6, 22);
        blockSize = Random.Range(10, 15);
    }

    if (Time.timeSinceLevelLoad > zoneSix && Time.timeSinceLevelLoad < zoneSeven) {
        blockSpeedIncrease(-31);
        switchRate = 50;
        blockGap = Random.Range(8, 24);
        blockSize = Random.Range(8, 15);
    }

    if (Time.timeSinceLevelLoad > zoneSeven && Time.timeSinceLevelLoad < zoneEight) {
        blockSpeedIncrease(-31);
        switchRate = 50;
        blockGap = Random.Range(10, 24);
        blockSize = Random.Range(8, 15);
    }

    if (Time.timeSinceLevelLoad > zoneEight && Time.timeSinceLevelLoad < zoneNine) {
        blockSpeedIncrease(-32);
        switchRate = 50;
        blockGap = Random.Range(8, 26);
        blockSize = Random.Range(6, 15);
    }

    if (Time.timeSinceLevelLoad > zoneNine && Time.timeSinceLevelLoad < zoneTen) {
        blockSpeedIncrease(-32);
        switchRate = 50;
        blockGap = Random.Range(6, 26);
        blockSize = Random.Range(6, 15);
    }

    // Open-ended final zone; it holds for the rest of the level once 60 seconds have passed.
    if (Time.timeSinceLevelLoad > zoneTen) {
        blockSpeedIncrease(-32);
        switchRate = 50;
        blockGap = Random.Range(4, 26);
        blockSize = Random.Range(4, 15);
    }

    // Recycle test for slot 0: the block's pivot x is more than 40 units behind the ball. After it
    // is moved ahead of block 7 the test normally stops matching until it scrolls back.
    if (CircleJump.ballPosition - blockArray[0].transform.position.x > 40)
    {
        // Arms block 0 for one payout in playerPoints, which runs at the end of this Update.
        block0Points = true;

        if (switchNeutralOne == true)
        {
            blockArray[0].tag = "Ice";
            iceArray[0].GetComponent<Renderer>().enabled = true;
            stoneArray[0].GetComponent<Renderer>().enabled = false;
            switchNeutralOne = false;
            // Clearing hitOne along with the first leave from Neutral resets that slot's hit state
            // for scoring.
            CircleJump.hitOne = false;
        }


        // Width comes from this frame's blockSize. The next block in the ring reads this scale to
        // place itself, so the scale must be set before that block is positioned.
        blockArray[0].transform.localScale = new Vector3(blockSize, blockArray[0].transform.localScale.y, blockArray[0].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime) {
            blockHeight = Random.Range(-10, 10);
            
            // The new height is the previous ring block's y plus a roll of -10 to 9, bounded below
            // by -20 and above by Clamp(prevY + 10, 0, maxBlockHeight). Example: prevY -5 with
            // roll 3 gives -2; the ceiling is Clamp(5, 0, 0) = 0, so -2 stands. prevY -15 with
            // roll -10 gives -25, which becomes -20.
            float newHeight = Mathf.Clamp(blockArray[7].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[7].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[0].transform.position = new Vector3(blockArray[0].transform.position.x, newHeight, blockArray[0].transform.position.z);
        }
 
        // Places block 0 at block 7's x plus block 7's width plus the gap. For example, block 7 at
        // x 100 with width 14 and gap 12 puts block 0 at x 126. Only x changes here, so the height
        // set above is kept.
        blockArray[0].transform.position = new Vector3(blockArray[7].transform.position.x + blockArray[7].transform.localScale.x + blockGap, blockArray[0].transform.position.y,
                blockArray[0].transform.position.z);


        // Random.Range(0, 100) gives 0 to 99, so with switchRate 30 there are 31 passing values, a
        // 31% chance per recycle. Each pass flips the stored color and applies the matching look.
        if (Random.Range(0, 100) <= switchRate)
        {
            blockOneColor *= -1;

            if (blockOneColor == -1)
                switchFire(blockArray[0], iceArray[0], fireArray[0]);

            if (blockOneColor == 1)
                switchIce(blockArray[0], iceArray[0], fireArray[0]);
        }
    }

    // Block 1 follows block 0. Because block 0 was handled earlier in this frame, a block 0
    // recycled this frame already has its new position and width when block 1 reads them.
    if (CircleJump.ballPosition - blockArray[1].transform.position.x > 40)
    {
        block1Points = true;

        if (switchNeutralTwo == true)
        {
            blockArray[1].tag = "Ice";
            iceArray[1].GetComponent<Renderer>().enabled = true;
            stoneArray[1].GetComponent<Renderer>().enabled = false;
            switchNeutralTwo = false;
            CircleJump.hitTwo = false;
        }

        blockArray[1].transform.localScale = new Vector3(blockSize, blockArray[1].transform.localScale.y, blockArray[1].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime) {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[0].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[0].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[1].transform.position = new Vector3(blockArray[1].transform.position.x, newHeight, blockArray[1].transform.position.z);
        }
            

        // Block 1 is positioned from block 0's right edge, with the same formula as block 0 uses
        // from block 7.
        blockArray[1].transform.position = new Vector3(blockArray[0].transform.position.x + blockArray[0].transform.localScale.x + blockGap, blockArray[1].transform.position.y,
                                                        blockArray[1].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockTwoColor *= -1;

            if (blockTwoColor == -1)
                switchFire(blockArray[1], iceArray[1], fireArray[1]);

            if (blockTwoColor == 1)
                switchIce(blockArray[1], iceArray[1], fireArray[1]);
        }
    }

    if (CircleJump.ballPosition - blockArray[2].transform.position.x > 40)
    {
        block2Points = true;

        if (switchNeutralThree == true)
        {
            blockArray[2].tag = "Ice";
            iceArray[2].GetComponent<Renderer>().enabled = true;
            stoneArray[2].GetComponent<Renderer>().enabled = false;
            switchNeutralThree = false;
            CircleJump.hitThree = false;
        }


        blockArray[2].transform.localScale = new Vector3(blockSize, blockArray[2].transform.localScale.y, blockArray[2].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime) {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[1].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[1].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[2].transform.position = new Vector3(blockArray[2].transform.position.x, newHeight, blockArray[2].transform.position.z);
        }

        blockArray[2].transform.position = new Vector3(blockArray[1].transform.position.x + blockArray[1].transform.localScale.x + blockGap, blockArray[2].transform.position.y,
                                                        blockArray[2].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockThreeColor *= -1;

            if (blockThreeColor == -1)
                switchFire(blockArray[2], iceArray[2], fireArray[2]);

            if (blockThreeColor == 1)
                switchIce(blockArray[2], iceArray[2], fireArray[2]);
        }
    }

    if (CircleJump.ballPosition - blockArray[3].transform.position.x > 40)
    {
        block3Points = true;

        if (switchNeutralFour == true)
        {
            blockArray[3].tag = "Ice";
            iceArray[3].GetComponent<Renderer>().enabled = true;
            stoneArray[3].GetComponent<Renderer>().enabled = false;
            switchNeutralFour = false;
            CircleJump.hitFour = false;
        }


        blockArray[3].transform.localScale = new Vector3(blockSize, blockArray[3].transform.localScale.y, blockArray[3].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime)
        {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[2].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[2].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[3].transform.position = new Vector3(blockArray[3].transform.position.x, newHeight, blockArray[3].transform.position.z);
        }

        blockArray[3].transform.position = new Vector3(blockArray[2].transform.position.x + blockArray[2].transform.localScale.x + blockGap, blockArray[3].transform.position.y,
                                                        blockArray[3].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockFourColor *= -1;

            if (blockFourColor == -1)
                switchFire(blockArray[3], iceArray[3], fireArray[3]);

            if (blockFourColor == 1)
                switchIce(blockArray[3], iceArray[3], fireArray[3]);
        }
    }

    if (CircleJump.ballPosition - blockArray[4].transform.position.x > 40)
    {
        block4Points = true;

        if (switchNeutralFive == true)
        {
            blockArray[4].tag = "Ice";
            iceArray[4].GetComponent<Renderer>().enabled = true;
            stoneArray[4].GetComponent<Renderer>().enabled = false;
            switchNeutralFive = false;
            CircleJump.hitFive = false;
        }


        blockArray[4].transform.localScale = new Vector3(blockSize, blockArray[4].transform.localScale.y, blockArray[4].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime)
        {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[3].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[3].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[4].transform.position = new Vector3(blockArray[4].transform.position.x, newHeight, blockArray[4].transform.position.z);
        }

        blockArray[4].transform.position = new Vector3(blockArray[3].transform.position.x + blockArray[3].transform.localScale.x + blockGap, blockArray[4].transform.position.y,
                                                        blockArray[4].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockFiveColor *= -1;

            if (blockFiveColor == -1)
                switchFire(blockArray[4], iceArray[4], fireArray[4]);

            if (blockFiveColor == 1)
                switchIce(blockArray[4], iceArray[4], fireArray[4]);
        }
    }

    if (CircleJump.ballPosition - blockArray[5].transform.position.x > 40)
    {
        block5Points = true;

        if (switchNeutralSix == true)
        {
            blockArray[5].tag = "Ice";
            iceArray[5].GetComponent<Renderer>().enabled = true;
            stoneArray[5].GetComponent<Renderer>().enabled = false;
            switchNeutralSix = false;
            CircleJump.hitSix = false;
        }

        blockArray[5].transform.localScale = new Vector3(blockSize, blockArray[5].transform.localScale.y, blockArray[5].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime)
        {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[4].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[4].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[5].transform.position = new Vector3(blockArray[5].transform.position.x, newHeight, blockArray[5].transform.position.z);
        }

        blockArray[5].transform.position = new Vector3(blockArray[4].transform.position.x + blockArray[4].transform.localScale.x + blockGap, blockArray[5].transform.position.y,
                                                        blockArray[5].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockSixColor *= -1;

            if (blockSixColor == -1)
                switchFire(blockArray[5], iceArray[5], fireArray[5]);

            if (blockSixColor == 1)
                switchIce(blockArray[5], iceArray[5], fireArray[5]);
        }
    }

    if (CircleJump.ballPosition - blockArray[6].transform.position.x > 40)
    {
        block6Points = true;

        if (switchNeutralSeven == true)
        {
            blockArray[6].tag = "Ice";
            iceArray[6].GetComponent<Renderer>().enabled = true;
            stoneArray[6].GetComponent<Renderer>().enabled = false;
            switchNeutralSeven = false;
            CircleJump.hitSeven = false;
        }

        blockArray[6].transform.localScale = new Vector3(blockSize, blockArray[6].transform.localScale.y, blockArray[6].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime)
        {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[5].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[5].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[6].transform.position = new Vector3(blockArray[6].transform.position.x, newHeight, blockArray[6].transform.position.z);
        }

        blockArray[6].transform.position = new Vector3(blockArray[5].transform.position.x + blockArray[5].transform.localScale.x + blockGap, blockArray[6].transform.position.y,
                                                        blockArray[6].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockSevenColor *= -1;

            if (blockSevenColor == -1)
                switchFire(blockArray[6], iceArray[6], fireArray[6]);

            if (blockSevenColor == 1)
                switchIce(blockArray[6], iceArray[6], fireArray[6]);
        }
    }

    // Block 7 closes the ring: it follows block 6, and block 0 in turn follows block 7.
    if (CircleJump.ballPosition - blockArray[7].transform.position.x > 40)
    {
        block7Points = true;

        if (switchNeutralEight == true)
        {
            blockArray[7].tag = "Ice";
            iceArray[7].GetComponent<Renderer>().enabled = true;
            stoneArray[7].GetComponent<Renderer>().enabled = false;
            switchNeutralEight = false;
            CircleJump.hitEight = false;
        }

        blockArray[7].transform.localScale = new Vector3(blockSize, blockArray[7].transform.localScale.y, blockArray[7].transform.localScale.z);

        if (Time.timeSinceLevelLoad > heightTime)
        {
            blockHeight = Random.Range(-10, 10);
            float newHeight = Mathf.Clamp(blockArray[6].transform.position.y + blockHeight, -20, Mathf.Clamp(blockArray[6].transform.position.y + heightDeviation, 0, maxBlockHeight));
            blockArray[7].transform.position = new Vector3(blockArray[7].transform.position.x, newHeight, blockArray[7].transform.position.z);
        }

        // Block 7's x is taken from block 6, so a block 6 moved earlier in this frame already has
        // its new spot.
        blockArray[7].transform.position = new Vector3(blockArray[6].transform.position.x + blockArray[6].transform.localScale.x + blockGap, blockArray[7].transform.position.y,
                                                        blockArray[7].transform.position.z);

        if (Random.Range(0, 100) <= switchRate)
        {
            blockEightColor *= -1;

            if (blockEightColor == -1)
                switchFire(blockArray[7], iceArray[7], fireArray[7]);

            if (blockEightColor == 1)
                switchIce(blockArray[7], iceArray[7], fireArray[7]);
        }
    }
        }
    // Runs every frame, including the first second. Nothing can pay out then, because no block is
    // armed until its first recycle.
    playerPoints();
    }


    /// <summary>
    /// Fire and Ice differ only in tag and in which of the two overlay renderers is visible; the
    /// stone renderer is left as it is.
    /// </summary>
    public void switchFire(GameObject block, GameObject ice, GameObject fire)
    {
        block.tag = "Fire";
        ice.GetComponent<Renderer>().enabled = false;
        fire.GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// Mirror of switchFire. It is used when a block's color flag flips back to 1.
    /// </summary>
    public void switchIce(GameObject block, GameObject ice, GameObject fire)
    {
        block.tag = "Ice";
        fire.GetComponent<Renderer>().enabled = false;
        ice.GetComponent<Renderer>().enabled = true;
    }

    /// <summary>
    /// A block pays out only when all of these hold: CircleJump.canGetPoints is true, the block's
    /// hit flag is set, the ball is past the block's x and at or above its y, the block is not
    /// Neutral, and it is armed. The base award is 1 point; bonuses depend on the hit flags of the
    /// two blocks before it in the ring.
    /// </summary>
    public void playerPoints()
    {
        if (CircleJump.canGetPoints == true)
        {
            if (CircleJump.hitOne == true)
            {
                // ballPosition and ballHeight are compared with the block's pivot, not its edges.
                if (CircleJump.ballPosition > blockArray[0].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[0].transform.position.y)
                    {
                        if (blockArray[0].tag != "Neutral")
                        {
                            // Checking the armed flag and clearing it below keeps the award to
                            // once per recycle, even though this method runs every frame.
                            if (block0Points == true)
                            {
                                if (limitFirstBlockPoints == false)
                                {
                                    // Block 0's predecessors wrap around to blocks 7 and 6. If
                                    // hitEight is false and hitSeven is true, it adds 2 bonus
                                    // points; if both are false, it adds 5. Either way the base 1
                                    // follows, so a payout totals 3 or 6.
                                    if (CircleJump.hitEight == false && CircleJump.hitSeven == true)
                                    {
                                        CircleJump.playerPoints += 2;
                                        twoPoints();
                                    }

                                    if (CircleJump.hitEight == false && CircleJump.hitSeven == false)
                                    {
                                        CircleJump.playerPoints += 5;
                                        threePoints();
                                    }
                                }

                                // Cleared after the first payout, whether or not a bonus was
                                // checked, so later payouts of block 0 can earn bonuses.
                                limitFirstBlockPoints = false;

                                CircleJump.playerPoints += 1;
                                block0Points = false;
                            }
                        }
                    }
                }
            }

            // Block 1's predecessors wrap to block 0 and block 7, so it reads hitOne and hitEight.
            if (CircleJump.hitTwo == true)
            {
                if (CircleJump.ballPosition > blockArray[1].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[1].transform.position.y)
                    {
                        if (blockArray[1].tag != "Neutral")
                        {
                            if (block1Points == true)
                            {
                                // The +2 check for block 1 has no first-payout limit; only the +5
                                // check below waits for limitSecondBlockPoints.
                                if (CircleJump.hitOne == false && CircleJump.hitEight == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (limitSecondBlockPoints == false && CircleJump.hitOne == false && CircleJump.hitEight == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                // Cleared on block 1's first payout, so its +5 bonus becomes
                                // possible from the second payout on.
                                limitSecondBlockPoints = false;

                                CircleJump.playerPoints += 1;
                                block1Points = false;
                            }
                        }
                    }
                }
            }

            // Blocks 2 to 7 follow one pattern with no first-payout limits. Each reads the hit
            // flags of the previous two slots.
            if (CircleJump.hitThree == true)
            {
                if (CircleJump.ballPosition > blockArray[2].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[2].transform.position.y)
                    {
                        if (blockArray[2].tag != "Neutral")
                        {
                            if (block2Points == true)
                            {
                                // Example: block 2 scores with hitTwo false and hitOne true,
                                // giving 2 + 1 = 3 points and the twoBonusPoints prefab. With both
                                // flags false it gives 5 + 1 = 6 points and the threeBonusPoints
                                // prefab. The two conditions are exclusive, so at most one bonus
                                // fires.
                                if (CircleJump.hitTwo == false && CircleJump.hitOne == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitTwo == false && CircleJump.hitOne == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                // The base point is added after the bonus checks and disarms the
                                // block until its next recycle.
                                CircleJump.playerPoints += 1;
                                block2Points = false;
                            }
                        }
                    }
                }
            }

            if (CircleJump.hitFour == true)
            {
                if (CircleJump.ballPosition > blockArray[3].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[3].transform.position.y)
                    {
                        if (blockArray[3].tag != "Neutral")
                        {
                            if (block3Points == true)
                            {
                                if (CircleJump.hitThree == false && CircleJump.hitTwo == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitThree == false && CircleJump.hitTwo == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                CircleJump.playerPoints += 1;
                                block3Points = false;
                            }
                        }
                    }
                }
            }

            if (CircleJump.hitFive == true)
            {
                if (CircleJump.ballPosition > blockArray[4].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[4].transform.position.y)
                    {
                        if (blockArray[4].tag != "Neutral")
                        {
                            if (block4Points == true)
                            {
                                if (CircleJump.hitFour == false && CircleJump.hitThree == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitFour == false && CircleJump.hitThree == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                CircleJump.playerPoints += 1;
                                block4Points = false;
                            }
                        }
                    }
                }
            }

            if (CircleJump.hitSix == true)
            {
                if (CircleJump.ballPosition > blockArray[5].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[5].transform.position.y)
                    {
                        if (blockArray[5].tag != "Neutral")
                        {
                            if (block5Points == true)
                            {
                                if (CircleJump.hitFive == false && CircleJump.hitFour == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitFive == false && CircleJump.hitFour == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                CircleJump.playerPoints += 1;
                                block5Points = false;
                            }
                        }
                    }
                }
            }

            // Block 7 (slot 6) is checked against the flags of slots 5 and 4, hitSix and hitFive.
            if (CircleJump.hitSeven == true)
            {
                if (CircleJump.ballPosition > blockArray[6].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[6].transform.position.y)
                    {
                        if (blockArray[6].tag != "Neutral")
                        {
                            if (block6Points == true)
                            {
                                if (CircleJump.hitSix == false && CircleJump.hitFive == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitSix == false && CircleJump.hitFive == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                CircleJump.playerPoints += 1;
                                block6Points = false;
                            }
                        }
                    }
                }
            }

            if (CircleJump.hitEight == true)
            {
                if (CircleJump.ballPosition > blockArray[7].transform.position.x)
                {
                    if (CircleJump.ballHeight >= blockArray[7].transform.position.y)
                    {
                        if (blockArray[7].tag != "Neutral")
                        {
                            if (block7Points == true)
                            {
                                // Slot 7's bonus reads hitSeven and hitSix; it is the predecessor
                                // of slot 0, whose checks read hitEight.
                                if (CircleJump.hitSeven == false && CircleJump.hitSix == true)
                                {
                                    CircleJump.playerPoints += 2;
                                    twoPoints();
                                }

                                if (CircleJump.hitSeven == false && CircleJump.hitSix == false)
                                {
                                    CircleJump.playerPoints += 5;
                                    threePoints();
                                }

                                CircleJump.playerPoints += 1;
                                block7Points = false;
                            }
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Called only from playerPoints after the +2 bonus has been added. The sound and the prefab
    /// are feedback only and do not change the score.
    /// </summary>
    public void twoPoints()
    {
        bonusPointSound();
        // Spawns at a fixed world position; the spawned object is not kept or destroyed by this
        // class.
        Instantiate(twoBonusPoints, new Vector3(-10, 0, -9), Quaternion.identity);
    }

    /// <summary>
    /// Same as twoPoints, but called after the +5 bonus and spawning threeBonusPoints.
    /// </summary>
    public void threePoints()
    {
        bonusPointSound();
        Instantiate(threeBonusPoints, new Vector3(-10, 0, -9), Quaternion.identity);
    }

    public void bonusPointSound()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so the bonus sound plays by default.
        // This uses the "Game Sound" key, separate from the MuteSound key that Start reads for the
        // AudioSource.
        if ((PlayerPrefs.GetInt("Game Sound") == 0))
        {
            // PlayClipAtPoint creates a temporary source at the position of the Camera on this
            // GameObject. This object needs a Camera component for the call to work.
            AudioSource.PlayClipAtPoint(bonusSound, GetComponent<Camera>().transform.position);
        }
    }

    /// <summary>
    /// Update calls this every frame with the zone's speed, so the current zone wins unless
    /// noBlockSpeed is set.
    /// </summary>
    public void blockSpeedIncrease(int speed)
    {
        if (!noBlockSpeed)
        {
            blockSpeed = speed;
        }

        else
        {
            // Zero stops the Translate calls from moving anything on the next frame, and this
            // holds as long as noBlockSpeed stays true.
            blockSpeed = 0;
        }
    }
}
#pragma warning restore CS0169

/*
 * Builds the level ahead of the player as a stream of pieces spaced 10 units apart along z. Update
 * calls CreatBigStage whenever the next free z is less than triggerLength ahead. CreatBigStage
 * picks one of six weighted tables from the stored high score and LifeCount.heart, and that table
 * calls a pattern method. Each pattern places empty pieces and obstacles through HinderCreater,
 * which instantiates the prefab, sets its rotation and audio key, and advances lastPosZ.
 */
using UnityEngine;

public class StageCreater : MonoBehaviour
{

    public GameObject player;
    /// <summary>
    /// Z of the next piece; every HinderCreater call adds 10.
    /// </summary>
    public float lastPosZ = 100;
    public float triggerLength = 100;
    /// <summary>
    /// Prefabs by index as the patterns use them: 0 empty, 1 little stage, 2 hole, 3 ground stone,
    /// 4 thorn, 5 thorn ball.
    /// </summary>
    public GameObject[] hinders = new GameObject[5];
    enum gameMoon
    {
        moon1,
        moon2,
        moon3
    }
    gameMoon moon;
    // Update is called once per frame
    void Update()
    {
        // With lastPosZ 100 and the player at z 5, 95 < 100, so one pattern is added; a pattern
        // that places nothing leaves the check true on the next frame.
        if (lastPosZ - player.transform.position.z < triggerLength)
        {
            CreatBigStage();
        }
    }


    /// <summary>
    /// Random.Range with ints excludes the upper bound, so default is never reached; out of 14
    /// draws: hole 1, ground stone 2, empty 11.
    /// </summary>
    public void moonA1()
    {
        switch (Random.Range(0, 14))
        {
            case 0: CreatHoleStage001(); break;
            case 1: CreatGroundStone(); break;
            case 2: CreatGroundStone(); break;
            case 3: CreatEmptyStage001(); break;
            case 4: CreatEmptyStage001(); break;
            case 5: CreatEmptyStage001(); break;
            case 6: CreatEmptyStage001(); break;
            case 7: CreatEmptyStage001(); break;
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            case 10: CreatEmptyStage001(); break;
            case 11: CreatEmptyStage001(); break;
            case 12: CreatEmptyStage001(); break;
            case 13: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }
    /// <summary>
    /// Out of 12: little stage 2, hole 1, ground stone 2, empty 7.
    /// </summary>
    public void moonA2()
    {
        switch (Random.Range(0, 12))
        {
            case 0: CreatLittleStage001(); break;
            case 1: CreatLittleStage001(); break;
            case 2: CreatHoleStage001(); break;
            case 3: CreatGroundStone(); break;
            case 4: CreatGroundStone(); break;
            case 5: CreatEmptyStage001(); break;
            case 6: CreatEmptyStage001(); break;
            case 7: CreatEmptyStage001(); break;
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            case 10: CreatEmptyStage001(); break;
            case 11: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }
    /// <summary>
    /// Out of 10: little stage 2, hole 2, ground stone 4, empty 2.
    /// </summary>
    public void moonA3()
    {
        switch (Random.Range(0, 10))
        {
            case 0: CreatLittleStage001(); break;
            case 1: CreatLittleStage001(); break;
            case 2: CreatHoleStage001(); break;
            case 3: CreatHoleStage001(); break;
            case 4: CreatGroundStone(); break;
            case 5: CreatGroundStone(); break;
            case 6: CreatGroundStone(); break;
            case 7: CreatGroundStone(); break;          
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }



    /// <summary>
    /// Out of 14: thorn 1, hole 2, empty 11.
    /// </summary>
    public void moonB1()
    {
        switch (Random.Range(0, 14))
        {
            case 0: CreatThorn001(); break;
            case 1: CreatHoleStage001(); break;
            case 2: CreatHoleStage001(); break;
            case 3: CreatEmptyStage001(); break;
            case 4: CreatEmptyStage001(); break;
            case 5: CreatEmptyStage001(); break;
            case 6: CreatEmptyStage001(); break;
            case 7: CreatEmptyStage001(); break;
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            case 10: CreatEmptyStage001(); break;
            case 11: CreatEmptyStage001(); break;
            case 12: CreatEmptyStage001(); break;
            case 13: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }
    /// <summary>
    /// Out of 12: hole 1, thorn 1, thorn ball 3, empty 7.
    /// </summary>
    public void moonB2()
    {
        switch (Random.Range(0, 12))
        {
            case 0: CreatHoleStage001(); break;
            case 1: CreatThorn001(); break;
            case 2: CreatThornBall001(); break;
            case 3: CreatThornBall001(); break;
            case 4: CreatThornBall001(); break;
            case 5: CreatEmptyStage001(); break;
            case 6: CreatEmptyStage001(); break;
            case 7: CreatEmptyStage001(); break;
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            case 10: CreatEmptyStage001(); break;
            case 11: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }
    /// <summary>
    /// Out of 10: thorn ball 2, hole 1, thorn 5, empty 2.
    /// </summary>
    public void moonB3()
    {
        switch (Random.Range(0, 10))
        {
            case 0: CreatThornBall001(); break;
            case 1: CreatThornBall001(); break;
            case 2: CreatHoleStage001(); break;
            case 3: CreatThorn001(); break;
            case 4: CreatThorn001(); break;
            case 5: CreatThorn001(); break;
            case 6: CreatThorn001(); break;
            case 7: CreatThorn001(); break;           
            case 8: CreatEmptyStage001(); break;
            case 9: CreatEmptyStage001(); break;
            default: CreatEmptyStage001(); break;
        }
    }


    /// <summary>
    /// Players with a stored high score of 100 or less always get branch 1, the A tables; above
    /// that, one of three branches is drawn. In each branch, 3 hearts picks the lighter table and 1
    /// or 2 hearts the heavier one; 0 or any other count places nothing.
    /// </summary>
    public void CreatBigStage()
    {
        int x = 1;
        if (PlayerPrefs.GetInt("High Score", 0) > 100)
        {
            x = Random.Range(0, 3);
        }
        switch (x)
        {

            case 0:
                switch (LifeCount.heart)
                {
                    case (0):
                        break;
                    case (1):
                        moonB3();
                        break;
                    case (2):
                        moonB3();
                        break;
                    case (3):
                        moonB1();
                        break;

                }
                break;

            case 1:
                switch (LifeCount.heart)
                {
                    case (0):
                        break;
                    case (1):
                        moonA3();
                        break;
                    case (2):
                        moonA3();
                        break;
                    case (3):
                        moonA1();
                        break;
                }
                break;
            // Mixed branch: B3 at 1 heart, A3 at 2 hearts.
            case 2:
                switch (LifeCount.heart)
                {
                    case (0):
                        break;
                    case (1):
                        moonB3();
                        break;
                    case (2):
                        moonA3();
                        break;
                    case (3):
                        moonB1();
                        break;
                }
                break;
        }
    }

    /// <summary>
    /// Places amount empty pieces, each with audio key [1, 10] and no rotation.
    /// </summary>
    public void CreatEmptyNumberStage001(int amount)
    {
        for (int i = 0; i < amount; i++)
        {
            HinderCreater(1, 10, 0, 0);
        }
    }



    /* ＜分隔＞====================================================================================================== */
    public void CreatEmptyStage001()
    {

        // One or two empty pieces.
        int _rand = Random.Range(1, 3);
        for (int i = 0; i < _rand; i++)
        {
            HinderCreater(1, 10, 0, 0);
        }
    }

    /* ＜分隔＞====================================================================================================== */
    public void CreatGroundStone()
    {

        // The same count of empties, 2 to 4, goes before and after the stone.
        int _emptyNum;
        _emptyNum = Random.Range(2, 5);
        CreatEmptyNumberStage001(_emptyNum);

        // The angle step runs from -3 to 3 and each step is 42 degrees, so the stone turns between
        // -126 and 126 degrees.
        int _angle = Random.Range(-3, 4);

        HinderCreater(Random.Range(2, 5), Random.Range(3, 6), 3, _angle * 32 + _angle * 10);
        CreatEmptyNumberStage001(_emptyNum);

    }

    /* ＜分隔＞====================================================================================================== */
    public void CreatLittleStage001()
    {

        // Places one to five little-stage pieces in a row, turned rand * 35 + i * 10 degrees; for
        // rand 3 that is 105, 115 and 125. Then rand + 3 empties follow.
        int _rand = Random.Range(1, 6);


        for (int i = 0; i < _rand; i++)
        {
            HinderCreater(Random.Range(2, 5), Random.Range(4, 7), 1, _rand * 35 + i * 10);
        }
        CreatEmptyNumberStage001(_rand + 3);

    }

    /* ＜分隔＞====================================================================================================== */
    public void CreatHoleStage001()
    {
        CreatEmptyNumberStage001(Random.Range(2, 5));
        // Range(2, 3) always yields key 2; the rotation is a multiple of 40 from 0 to 360 degrees.
        HinderCreater(Random.Range(0, 7), Random.Range(2, 3), 2, Random.Range(0, 10) * 40);
        CreatEmptyNumberStage001(Random.Range(5, 10));

    }


    /* ＜分隔＞====================================================================================================== */
    public void CreatThorn001()
    {
        CreatEmptyNumberStage001(Random.Range(2, 5));
        // The key is always 3 here, for the same reason as in CreatHoleStage001.
        HinderCreater(Random.Range(0, 7), Random.Range(3, 4), 4, Random.Range(0, 10) * 40);
        CreatEmptyNumberStage001(Random.Range(5, 10));

    }
    /* ＜分隔＞====================================================================================================== */
    public void CreatThornBall001()
    {
        // Places three to nine thorn balls, rotated as in CreatLittleStage001, then rand + 3
        // empties.
        int _rand = Random.Range(3, 10);


        for (int i = 0; i < _rand; i++)
        {
            HinderCreater(Random.Range(3, 6), Random.Range(3, 6), 5, _rand * 35 + i * 10);
        }
        CreatEmptyNumberStage001(_rand + 3);

    }

    /* ＜分隔＞====================================================================================================== */

    public void HinderCreater(int toneNum, int keyNum, int hinderNum, float rotAngle)
    {
        // Every piece spawns at x 0, y 0 on the current lastPosZ, with no rotation on its root.
        GameObject hinderInstance = Instantiate(hinders[hinderNum], new Vector3(0, 0, lastPosZ), Quaternion.Euler(0, 0, 0));
        // Index 0 is left unrotated; every prefab above it needs a LightMareState whose roter is
        // turned around z.
        if (hinderNum >= 1)
        {

            hinderInstance.GetComponent<LightMareState>().roter.transform.rotation = Quaternion.Euler(0, 0, rotAngle);

        }

        // The key table entry is assigned only when present, so a null entry leaves the prefab's
        // AudioPlay key as it is.
        if (MusicPerfabMake.allKey[toneNum, keyNum] != null)
        {

            hinderInstance.GetComponent<AudioPlay>().thisKey = MusicPerfabMake.allKey[toneNum, keyNum];

        }
        // Advancing here keeps pieces 10 units apart and moves the trigger point checked in
        // Update.
        lastPosZ += 10;
    }

}

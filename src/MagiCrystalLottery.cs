/*
 * Random draws for crystals: Emergence decides whether one appears, and LevelLottery picks its
 * level from tiered odds based on a given level.
 */
using UnityEngine;

public static class MagiCrystalLottery {

    public static bool Emergence()
    {
        bool rt = false;
        // The roll runs from 0 to 99, so each point of EmergenceRate adds about 1/99 to the
        // chance.
        if(Random.Range(0f,99f) < MagiNumberSetting.EmergenceRate)
        {
            rt = true;
        }
        return rt;
    }

    public static int LevelLottery(int level)
    {
        //返すレベル
        int ret = level - 3;
        float lot = Random.Range(0f, 100f);
        // Levels above 6 give level-5 up to level, level 6 gives 4 to 6, levels 2 to 5 give
        // level-1 or level, and anything lower gives 1. For example, level 10 with a roll of 50
        // falls in the under-86 band and returns 7.
        if (level > 6)
        {
            if (lot < 10)     //10％でレベル-5
            {
                ret = level - 5;
            }
            else if (lot < 40)     //30％でレベル-4
            {
                ret = level - 4;
            }
            else if (lot < 86)     //46％でレベル-3
            {
                ret = level - 3;
            }
            else if (lot < 96)     //10％でレベル-2
            {
                ret = level - 2;
            }
            else if (lot < 99)     //3％でレベル-1
            {
                ret = level - 1;
            }
            else {                 //１％で同じレベル
                ret = level;
            }
        }
        else if (level > 5)
        {
            if (lot < 40) //40%でレベル-2
            {
                ret = level - 2;
            }
            else if (lot < 70) //30%でレベル-1
            {
                ret = level - 1;
            }
            else                //30%で同じレベル
            {
                ret = level;
            }
        }
        else if (level > 1)
        {
            if (lot < 50) //50%でレベル-1
            {
                ret = level - 1;
            }
            else                //50%で同じレベル
            {
                ret = level;
            }
        }
        else
        {
            ret = 1;
        }
        return ret;
    }
}

/*
 * Loads the StarArray JSON into fishsDic, mapping each level to a list of flat grids five values
 * wide. init packs each entry's rows into one int array, then counts the columns whose every value
 * is above 3. Such columns among the first three set how many forward-rotated copies are made, and
 * those among the last two set how many backward-rotated copies are made. All grids for an entry
 * are appended under its level, so entries that repeat a level accumulate.
 */
using System;
using System.Collections.Generic;
using System.Resources;
using LuaInterface;
using UnityEngine;
using SimpleJSON;
public class FishArrayJson
{
    public static Dictionary<int, List<int[]>> fishsDic = new Dictionary<int, List<int[]>>();

    private static bool arrayIsEquals(JSONNode first, JSONNode second)
    {
        for (int i = 0; i < first.Count; i++)
        {
            if (first[i] != (object)second[i])
            {
                return true;
            }
        }
        return false;
    }

    public static void init()
    {

        JSONNode fishNode = JSON.Parse(Resources.Load("json/StarArray").ToString()).AsArray;
        // Each entry becomes its unshifted grid plus shifted copies, all appended under its level.
        for (int i = 0; i < fishNode.Count; i++)
        {
            List<int[]> copyArry = new List<int[]>();
            JSONNode jsonArry = fishNode[i]["data"].AsArray;
            int diff = fishNode[i]["level"].AsInt;
            // Rows are packed at stride 5. A row longer than five values runs past allPack or
            // copyNum and throws, and a shorter row leaves trailing zeros.
            int[] allPack = new int[jsonArry.Count * 5];
            int[] copyNum = new int[5];
            int right = 0, left = 0;

            for (int j = 0; j < jsonArry.Count; j++)
            {
                JSONNode rowNode = jsonArry[j].AsArray;
                for (int k = 0; k < rowNode.Count; k++)
                {
                    allPack[k + j * 5] = rowNode[k].AsInt;

                    // Values above 3 add 6 to their column, others set it to 1, so a total
                    // divisible by 6 means every value in that column is above 3.
                    if (rowNode[k].AsInt > 3)
                    {
                        copyNum[k] = copyNum[k] + 6;
                    }
                    else
                    {
                        copyNum[k] = 1;
                    }
                }
            }
            //原始矩阵
            copyArry.Add(allPack);
            for (int k = 0; k < copyNum.Length; k++)
            {
                // A column that received no values stays 0, and >= 6 keeps it out; e.g. values 5,7
                // give 12 and count, while 5,2 give 1 and don't.
                if (copyNum[k] >= 6 && copyNum[k] % 6 == 0)
                {
                    if (k <= 2)
                        right++;
                    else
                        left++;

                }
            }
            List<int> allVal;
            //右移一行复制
            allVal = new List<int>();
            // The list holds its own copies of the int values, so rotating never changes allPack,
            // which is already stored as the first grid.
            allVal.AddRange(allPack);
            //拷贝
            for (int a = 0; a < right; a++)
            {
                // Each pass moves the first element to the end and stores a snapshot, and the
                // shifts accumulate: [a,b,c,...] becomes [b,c,...,a], then [c,...,a,b]. Because
                // the grid is flat, elements cross row boundaries.
                int tem = allVal[0];
                allVal.Add(tem);
                allVal.RemoveAt(0);
                int[] tempArry = new int[allVal.Count];
                allVal.CopyTo(tempArry);
                copyArry.Add(tempArry);
            }
            //左移一行复制
            allVal = new List<int>();
            allVal.AddRange(allPack);
            //拷贝
            for (int a = 0; a < left; a++)
            {
                // Rotates one element backward, starting again from the unshifted grid.
                int tem = allVal[allVal.Count - 1];
                allVal.Insert(0, tem);
                allVal.RemoveAt(allVal.Count - 1);
                int[] tempArry = new int[allVal.Count];
                allVal.CopyTo(tempArry);
                copyArry.Add(tempArry);
            }

            // A level seen again gets its new grids appended after the earlier ones.
            if (fishsDic.ContainsKey(diff))
            {
                fishsDic[diff].AddRange(copyArry);
            }
            else
            {
                fishsDic.Add(diff, copyArry);
            }
        }
    }
}

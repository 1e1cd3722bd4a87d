/*
 * Holds the editor's shared static grid state: an 11 by 27 cell matrix, its bounds and the active
 * tool name, which InitUserMap reads and writes.
 */
using UnityEngine;

public class UserLevelMap
{

    /* 
  0	background	- background long 
  6	undestroy	- item undestroy
  */
    public static int maxILevelMap = 11;
    public static int maxJLevelMap = 27;

    public static string construction = string.Empty;
    
    public static int[,] userMap = new int[maxILevelMap, maxJLevelMap];

    public static int[,,] mapLevel = new int[3, maxILevelMap, maxJLevelMap];

    public static void SetValueMatrix(int i, int j, int value)
    {
        userMap[i, j] = value;
    }

}

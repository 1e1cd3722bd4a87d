using System;
using System.IO;
using System.Linq;

/// <summary>
/// Converts the map grid to and from text, and reads and writes the level files.
/// </summary>
public class Singleton
{
    private static Singleton mInstance;

    public static Singleton Instance()
    {
        if (mInstance == null)
        {
            mInstance = new Singleton();
        }
        return mInstance;
    }

    /// <summary>
    /// The cells row by row, comma-separated.
    /// </summary>
    public string ConverIntMatrixToString(int[,] matrix)
    {
        return string.Join(",", matrix.Cast<int>());
    }

    /// <summary>
    /// Reads the comma-separated form and the file form (one row a line).
    /// </summary>
    public int[] ConverStringToIntArray(string text)
    {
        string[] cells = text.Split(new char[] { ',', '\r', '\n', ' ' }, StringSplitOptions.RemoveEmptyEntries);
        return cells.Select(int.Parse).ToArray();
    }

    public int[,] ConvertMatrix(int[] array, int rows, int cols)
    {
        int[,] matrix = new int[rows, cols];
        for (int i = 0; i < rows; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                matrix[i, j] = array[i * cols + j];
            }
        }
        return matrix;
    }

    public void CreatNewTXT(string path)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, string.Empty);
    }

    /// <summary>
    /// One row a line, cells comma-separated.
    /// </summary>
    public void WriteMatrixToFile2(int[,] matrix, string path)
    {
        string[] lines = new string[matrix.GetLength(0)];
        for (int i = 0; i < lines.Length; i++)
        {
            lines[i] = string.Join(",", Enumerable.Range(0, matrix.GetLength(1)).Select(j => matrix[i, j]));
        }
        File.WriteAllLines(path, lines);
    }

    public string ReadFileTXT(string path)
    {
        return File.ReadAllText(path);
    }
}

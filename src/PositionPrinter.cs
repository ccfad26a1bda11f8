/*
 * Writes every ordering of the digits 1 to 8 to names.txt, one numbered line each, but only when a
 * file named Combinations.txt exists.
 */
using UnityEngine;
using System.IO;

public class PositionPrinter : MonoBehaviour
{
    private bool foundName;
    private string[] curText;
    private string mySpriteName;
    private bool match;
    // Use this for initialization
    public void Start()
    {
        int[] numbers = new int[10];
        int i = 0;
        // Both file names are relative, so they resolve against the process's current working
        // directory; names.txt is opened for appending, so earlier output is kept.
        if (File.Exists("Combinations.txt"))
        {
            using (StreamWriter sw = new StreamWriter("names.txt", true))
            {
                // The range runs from 12345678 to 87654321, the smallest and largest such
                // orderings. A number qualifies when each digit 1 to 8 appears exactly once; any 0
                // or 9 leaves some count at zero, so the number fails. This yields 40320 lines,
                // numbered from 0, the first being "0 | 12345678".
                for (int z = 12345678; z < 87654322; z++)
                {
                    numbers = new int[10];
                    char[] digits = z.ToString().ToCharArray();
                    for (int x = 0; x < 8; x++)
                    {
                        if (digits[x] == '1') numbers[0]++;
                        if (digits[x] == '2') numbers[1]++;
                        if (digits[x] == '3') numbers[2]++;
                        if (digits[x] == '4') numbers[3]++;
                        if (digits[x] == '5') numbers[4]++;
                        if (digits[x] == '6') numbers[5]++;
                        if (digits[x] == '7') numbers[6]++;
                        if (digits[x] == '8') numbers[7]++;
                    }
                    match = true;
                    for (int x = 0; x < 8; x++)
                    {
                        if (numbers[x] != 1) match = false;
                    }
                    if (match)
                    {
                        sw.WriteLine(i.ToString() + " | " + z.ToString());
                        i++;
                    }
                }
            }


        }
    }
}

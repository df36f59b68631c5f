/*
 * Reads a file path from the console and checks every line of that file against a two-integer
 * comma format. It then counts how many lines share each second value and prints one "value,count"
 * line per distinct value, in order of first appearance. Any exception from reading or converting
 * is caught and printed as an error.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace NetCoreApp
{
    class Program
    {
        /// <summary>
        /// Main method that runs when the executable is ran
        /// </summary>
        public static void Main()
        {
            Console.Title = "NetCoreApp Challenge";
            Console.WriteLine("Please enter your entire file path: (format: c:\\test.txt)");

            try
            {
                //Read in from console
                var filePath = Console.ReadLine();

                //filepath must not be empty
                if (filePath != "")
                {
                    // If console input has ended, filePath is null rather than "", so ReadAllLines
                    // throws and the catch below reports it.
                    var lines = File.ReadAllLines(filePath);
                    var hasValidFileContent = true;

                    //Format: int, int
                    var r = new Regex(@"^\d+\,\d+$");
                    
                    //Ensure file has valid content according to assumed format
                    foreach (var line in lines)
                    {
                        // The loop goes on after a mismatch, and one failing line is enough to
                        // reject the whole file. An empty file passes and prints only the success
                        // message.
                        if (!r.Match(line).Success)
                        {
                            hasValidFileContent = false;
                        }
                    }

                    // Digit runs beyond the int range pass the regex but make Convert.ToInt32
                    // throw OverflowException, which lands in the catch.
                    if (hasValidFileContent)
                    {
                        //Take file and output/normalize.
                        var countsPerAge = 
                            lines.Select(s => new
                                {
                                    Key = Convert.ToInt32(s.Split(',')[0]),
                                    Value = Convert.ToInt32(s.Split(',')[1])
                                })
                                .GroupBy(a => a.Value)
                                .Select(a => new { age = a.Key, Total = a.Count() })
                                .Select(c => new Tuple<int, int>(c.age, c.Total))
                                .ToList();

                        // Only the second field is grouped; the first is parsed and then
                        // discarded. For example, lines "1,30", "2,25", "3,30" print "30,2" then
                        // "25,1".
                        foreach (var result in countsPerAge)
                        {
                            Console.WriteLine(result.Item1.ToString() + "," + result.Item2.ToString());
                        }

                        Console.WriteLine("Success! Thank you for your time! Press any key to exit.");
                    }
                    else
                    {
                        Console.WriteLine("Error: File has invalid line(s). Format should be int,int.");
                    }
                }
                else
                {
                    Console.WriteLine("Error: Please enter a valid file path.");
                }
                
                Console.ReadKey();
            }
            catch (Exception e)
            {
                // Reporting here skips the ReadKey, so the program ends right after printing the
                // message.
                Console.WriteLine("Error: " + e.ToString());
            }
        }
    }
}

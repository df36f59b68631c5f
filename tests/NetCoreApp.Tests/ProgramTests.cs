using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace NetCoreApp.Tests
{
    public class ProgramTests
    {
        private const string Success = "Success! Thank you for your time! Press any key to exit.";

        // Starts NetCoreApp.dll as its users do, writes the path to its input and returns its lines.
        private static string[] Run(string path)
        {
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "NetCoreApp.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            using var process = Process.Start(start);
            process.StandardInput.WriteLine(path);
            process.StandardInput.Close();
            var output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return output.Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        }

        // Writes the lines to a new file in a temp folder and returns its path.
        private static string WriteFile(params string[] lines)
        {
            var path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt");
            File.WriteAllLines(path, lines);
            return path;
        }

        [Fact]
        public void CountsEachAgeInOrderOfFirstAppearance()
        {
            var lines = Run(WriteFile("1,30", "2,40", "3,30"));

            // lines[0] is the prompt; the key wait's error on redirected input follows the success line.
            Assert.Equal(new[] { "30,2", "40,1", Success }, lines[1..4]);

            // Lines that share an id are each counted.
            lines = Run(WriteFile("1,30", "1,40", "2,30"));

            Assert.Equal(new[] { "30,2", "40,1", Success }, lines[1..4]);
        }

        [Theory]
        [InlineData("invalid", "Error: File has invalid line(s). Format should be int,int.")]
        [InlineData("empty", "Error: Please enter a valid file path.")]
        [InlineData("missing", "Error: System.IO.FileNotFoundException")]
        public void ReportsItsErrors(string input, string error)
        {
            var path = input switch
            {
                "invalid" => WriteFile("1,30", "two,40"),
                "empty" => "",
                _ => Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".txt")
            };

            var lines = Run(path);

            Assert.StartsWith(error, lines[1]);
        }
    }
}

/*
 * Loads the main screen, then reads commands line by line from standard input and prints the
 * screen Host.run returns, until input ends or a line reads "quit". Format, null and index errors
 * from a bad command are answered with the help text; any other exception ends the program.
 */
using System;
using System.Text;

/// <summary>
/// 启动：载入主界面，从标准输入每行读一条命令，执行后打印画面
/// </summary>
public static class Program
{
    public static void Main()
    {
        Console.InputEncoding = Encoding.UTF8;
        Console.OutputEncoding = Encoding.UTF8;
        Console.WriteLine(Host.start());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            try
            {
                Console.WriteLine(Host.run(line));
            }
            catch (Exception e) when (e is FormatException || e is NullReferenceException || e is IndexOutOfRangeException)
            {
                Console.WriteLine("命令有误：" + line + "\n" + Host.commandsHelp);
            }
        }
    }
}

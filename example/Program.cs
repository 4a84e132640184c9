// Starts the example host: the arguments set the profile, standard input gives one command a line.
public static class Program
{
    public static void Main(string[] args)
    {
        Host host = new Host(args);
        string line;
        while (!host.quit && (line = System.Console.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                System.Console.WriteLine(host.Run(line.Trim()));
            }
        }
    }
}

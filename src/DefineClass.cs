public class DefineClass {

    // The score server; the example host points it elsewhere with --url.
    public static string PROJECT_URL = "http://localhost:5080";
    public const int SUCCESS = 200;
}

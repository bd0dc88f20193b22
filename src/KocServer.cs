// json 解析
public class KocServer {
    public int id;
    public string name;
    public int state;
    /// <summary>
    /// Starts as an empty list, so readers see zero cells, not null.
    /// </summary>
    public System.Collections.ArrayList cells = new System.Collections.ArrayList();
}

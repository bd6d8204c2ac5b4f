namespace SLDesignerClass
{
    /// <summary>
    /// Script is kept as plain text. Nothing here parses or runs it.
    /// </summary>
    public class PBEvent
    {
        public string Name;
        public string Target;
        public string Script;
    }
}

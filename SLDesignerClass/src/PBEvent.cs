/*
 * Holds an event's name, target and script text, with no behaviour.
 */
namespace SLDesignerClass
{
    public class PBEvent
    {
        public string Name;
        public string Target;
        public string Script;
    }
}

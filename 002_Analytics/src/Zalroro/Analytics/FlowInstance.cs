namespace Zalroro.Analytics
{
    /// <summary>
    /// One run through a registered flow; keeps the number of the step reported last (0 before any).
    /// </summary>
    public class FlowInstance
    {
        public readonly string name;
        public readonly int id;
        public int step;

        public FlowInstance(string name, int id)
        {
            this.name = name;
            this.id = id;
        }
    }
}

// Stand-in for the VallaLio.Seed framework: only the members that src/ uses.
namespace VallaLio.Seed.CodeTable
{
    public class CodeItem
    {
        public string Code { get; set; }

        public string Name { get; set; }
    }
}

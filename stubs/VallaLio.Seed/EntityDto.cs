// Stand-in for the VallaLio.Seed framework: only the members that src/ uses.
namespace VallaLio.Seed.NLayer.Application
{
    public class EntityDto<TKey>
    {
        public TKey Id { get; set; }
    }
}

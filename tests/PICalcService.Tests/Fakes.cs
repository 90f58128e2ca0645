using PICalcService.Core.Interfaces;
using System.Collections.Generic;

namespace PICalcService.Tests
{
    /// <summary>A repository over a fixed list, for tests that need a few reference rows.</summary>
    public class ListRepository<T> : IRepository<T> where T : class
    {
        private readonly List<T> _items;
        public ListRepository(params T[] items) { _items = new List<T>(items); }
        public IEnumerable<T> GetAll() => _items;
    }
}

/*
 * Read-only data source contract for reference types, exposing a single GetAll enumeration.
 */
using System.Collections.Generic;

namespace PICalcService.Core.Interfaces
{
    public interface IRepository<T> where T : class
    {
        IEnumerable<T> GetAll();
    }
}

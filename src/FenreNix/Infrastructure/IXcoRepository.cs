/*
 * Lists Xco entries: all of them, those for one connection mode, or those in one folder.
 */
using System.Collections.Generic;

namespace FenreNix.Infrastructure
{
    public interface IXcoRepository
    {
        IEnumerable<Xco> GetAll();

        IEnumerable<Xco> GetAll(ConnectionMode mode);

        IEnumerable<Xco> GetAll(string folderPath);
    }
}

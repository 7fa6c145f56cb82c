/*
 * Declares three AddMmEvents overloads; two return MmEvent lists, one takes a file and
 * ProjectFile.
 */
using OBREREN.Models;
using System.Collections.Generic;

namespace OBREREN.Services
{
    public interface IMMEventDataService
    {
        List<MmEvent> AddMmEvents();

        List<MmEvent> AddMmEvents(string file);

        void AddMmEvents(string file, ProjectFile projectFile);
    }
}

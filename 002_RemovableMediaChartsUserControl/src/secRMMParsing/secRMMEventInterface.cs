/*
 * Contract for an event record whose column values two add methods fill, and Output renders from
 * column and format strings.
 */
using System.Collections.Generic;

namespace secRMMParsing
{
    public interface secRMMEventInterface
    {

        List<string> ListColumValues { get; }

        void AddCommonData();

        void AddUnCommonData();

        string Output(string stringColumns_in, string stringFormat_in);
    }
}

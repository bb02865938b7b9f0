/*
 * Read-only view of the input sources in an image bank: a count, a membership test, and lists of
 * their identifiers, objects, collection names and selected sets. The InputSourceFilter is the
 * only settable member.
 */
using System.Collections.Generic;

namespace Velneto.PM.MIKEObjects
{
    public interface IImageBank
    {
        int NumberOfInputSourcesInImageBank { get; }

        bool InputSourceIsInImageBank(IInputSource source);

        List<InputSourceIdentifier> InputSourcesIDsInImageBank { get; }

        List<IInputSource> InputSourcesInImageBank { get; }

        List<string> InputSourceCollectionsInImageBank { get; }

        List<SelectedSetIdentifier> SelectedSetsForInputSourcesInImageBank { get; }

        InputSourceFilter SourceTypeFilter { get; set; }
    }
}

using System.Runtime.CompilerServices;

// The designer (DVStudio) builds and checks the reference trees of its search window with the
// reference view's tree nodes (CrossReferenceView.ViewModel.VisualNode).
[assembly: InternalsVisibleTo("DVStudio")]

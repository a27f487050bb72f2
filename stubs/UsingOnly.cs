// Stand-ins for CandyCoded.HapticFeedback and UITrailRenderer: src/ names them only in using lines.
namespace CandyCoded.HapticFeedback { }

namespace UITrailRenderer { }

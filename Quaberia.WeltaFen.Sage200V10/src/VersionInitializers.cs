// The Sage 200 versions that load Sage.Common from the client install folder the same way as V10.
namespace WeltaFen.Sage200V9 { public class Initializer : WeltaFen.Sage200V10.Initializer { } }
namespace WeltaFen.Sage200V11 { public class Initializer : WeltaFen.Sage200V10.Initializer { } }
namespace WeltaFen.Sage200V12 { public class Initializer : WeltaFen.Sage200V10.Initializer { } }
namespace WeltaFen.Sage200V13 { public class Initializer : WeltaFen.Sage200V10.Initializer { } }

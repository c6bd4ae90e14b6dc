// The Sage 50 US versions whose API is initialised through the installed resolver, as in Sage50US.
namespace Quaberia.ERP.Sage50USV2019_1 { public class Initializer : Quaberia.ERP.Sage50US.Initializer { } }
namespace Quaberia.ERP.Sage50USV2020_0 { public class Initializer : Quaberia.ERP.Sage50US.Initializer { } }
namespace Quaberia.ERP.Sage50USV2021_0 { public class Initializer : Quaberia.ERP.Sage50US.Initializer { } }
namespace Quaberia.ERP.Sage50USV2022_0 { public class Initializer : Quaberia.ERP.Sage50US.Initializer { } }
namespace Quaberia.ERP.Sage50USV2023_0 { public class Initializer : Quaberia.ERP.Sage50US.Initializer { } }

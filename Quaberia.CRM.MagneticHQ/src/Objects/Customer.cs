/*
 * Customer adds nothing to ContactCompany; it differs only in type.
 */
namespace Quaberia.CRM.MagneticHQ.Objects {

    public class Customer : ContactCompany {
    }

}

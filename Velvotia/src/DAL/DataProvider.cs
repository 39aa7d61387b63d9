/*
 * Gathers every table provider behind one static class, so callers write
 * DataProvider.Jjr.GetById(5) instead of naming a provider type. Each property forwards to that
 * provider's static Instance. As JjrProvider and SalelogProvider show, Instance builds the
 * concrete class named in GlobalsSettings on first use and returns the same object afterwards.
 * DataProvider itself keeps no state.
 */
namespace Velvotia.DAL
{
    using Velvotia.DAL.Provider;

    /// <summary>
    /// Holds no fields. Each property reads the provider's Instance again on every access, so
    /// nothing is cached at this level.
    /// </summary>
    public class DataProvider
    {
        public static CallinrecProvider Callinrec
        {
            get
            {
                return CallinrecProvider.Instance;
            }
        }

        public static CheckonworkProvider Checkonwork
        {
            get
            {
                return CheckonworkProvider.Instance;
            }
        }

        public static DeptProvider Dept
        {
            get
            {
                return DeptProvider.Instance;
            }
        }

        public static HireAgreementProvider HireAgreement
        {
            get
            {
                return HireAgreementProvider.Instance;
            }
        }

        public static HirelogProvider Hirelog
        {
            get
            {
                return HirelogProvider.Instance;
            }
        }

        public static HiresuccProvider Hiresucc
        {
            get
            {
                return HiresuccProvider.Instance;
            }
        }

        public static HousehireProvider Househire
        {
            get
            {
                return HousehireProvider.Instance;
            }
        }

        public static HousesaleProvider Housesale
        {
            get
            {
                return HousesaleProvider.Instance;
            }
        }

        public static ImagesProvider Images
        {
            get
            {
                return ImagesProvider.Instance;
            }
        }

        /// <summary>
        /// Yields JjrProvider.Instance, whose concrete type comes from
        /// GlobalsSettings.Jjr.ProviderType; SqlJjrProvider is one such type.
        /// </summary>
        public static JjrProvider Jjr
        {
            get
            {
                return JjrProvider.Instance;
            }
        }

        public static NotifyProvider Notify
        {
            get
            {
                return NotifyProvider.Instance;
            }
        }

        public static PublicInfoProvider PublicInfo
        {
            get
            {
                return PublicInfoProvider.Instance;
            }
        }

        public static RoleProvider Role
        {
            get
            {
                return RoleProvider.Instance;
            }
        }

        public static SaleAgreementProvider SaleAgreement
        {
            get
            {
                return SaleAgreementProvider.Instance;
            }
        }

        /// <summary>
        /// Yields SalelogProvider.Instance, created from GlobalsSettings.Salelog.ProviderType;
        /// SqlSalelogProvider derives from it.
        /// </summary>
        public static SalelogProvider Salelog
        {
            get
            {
                return SalelogProvider.Instance;
            }
        }

        public static SalesuccProvider Salesucc
        {
            get
            {
                return SalesuccProvider.Instance;
            }
        }

        public static UserProvider User
        {
            get
            {
                return UserProvider.Instance;
            }
        }

        /// <summary>
        /// Yields UserrecProvider.Instance; SqlUserrecProvider is a concrete subclass of
        /// UserrecProvider.
        /// </summary>
        public static UserrecProvider Userrec
        {
            get
            {
                return UserrecProvider.Instance;
            }
        }

        public static PubClassProvider PubClass
        {
            get
            {
                return PubClassProvider.Instance;
            }
        }
    }
}

/*
 * Gives the whole application one shared settings object per module through static properties.
 * Most getters create their Velvotia.Config settings class the first time they are read and keep
 * it in a private static field, so every later read in the same AppDomain returns that same
 * instance. Business classes reach their caching and other options only through these getters;
 * Salesucc, for example, reads Salesucc here for its EnableCaching and CacheDuration values. User
 * is the exception: it builds a new instance on every read.
 */
namespace Velvotia.Common
{
    public class GlobalsSettings
    {
        /// <summary>
        /// The field starts as null and is set by the first read of Callinrec. Because it is
        /// static, that instance lasts for the life of the AppDomain.
        /// </summary>
        private static Velvotia.Config.CallinrecSettings _callinrec_instance;
        public static Velvotia.Config.CallinrecSettings Callinrec
        {
            get
            {
                // The null check takes no lock. Two threads reading at the same moment for the
                // first time can each construct an instance, and the field ends up holding
                // whichever was assigned last. Each caller still receives a usable object.
                if (_callinrec_instance == null)
                {
                    _callinrec_instance = new Velvotia.Config.CallinrecSettings();
                }
                // Once the field is set, every later read returns the same reference. Any change a
                // caller makes to this object is therefore seen by everyone else who uses
                // Callinrec.
                return _callinrec_instance;
            }
        }

        private static Velvotia.Config.CheckonworkSettings _checkonwork_instance;
        public static Velvotia.Config.CheckonworkSettings Checkonwork
        {
            get
            {
                if (_checkonwork_instance == null)
                {
                    _checkonwork_instance = new Velvotia.Config.CheckonworkSettings();
                }
                return _checkonwork_instance;
            }
        }

        private static Velvotia.Config.DeptSettings _dept_instance;
        /// <summary>
        /// Dept and the getters that follow use the same check-create-return steps as Callinrec.
        /// Only the settings type and the field differ.
        /// </summary>
        public static Velvotia.Config.DeptSettings Dept
        {
            get
            {
                if (_dept_instance == null)
                {
                    _dept_instance = new Velvotia.Config.DeptSettings();
                }
                return _dept_instance;
            }
        }

        private static Velvotia.Config.HireAgreementSettings _hireAgreement_instance;
        public static Velvotia.Config.HireAgreementSettings HireAgreement
        {
            get
            {
                if (_hireAgreement_instance == null)
                {
                    _hireAgreement_instance = new Velvotia.Config.HireAgreementSettings();
                }
                return _hireAgreement_instance;
            }
        }

        private static Velvotia.Config.HirelogSettings _hirelog_instance;
        public static Velvotia.Config.HirelogSettings Hirelog
        {
            get
            {
                if (_hirelog_instance == null)
                {
                    _hirelog_instance = new Velvotia.Config.HirelogSettings();
                }
                return _hirelog_instance;
            }
        }

        private static Velvotia.Config.HiresuccSettings _hiresucc_instance;
        public static Velvotia.Config.HiresuccSettings Hiresucc
        {
            get
            {
                if (_hiresucc_instance == null)
                {
                    _hiresucc_instance = new Velvotia.Config.HiresuccSettings();
                }
                return _hiresucc_instance;
            }
        }

        private static Velvotia.Config.HousehireSettings _househire_instance;
        public static Velvotia.Config.HousehireSettings Househire
        {
            get
            {
                if (_househire_instance == null)
                {
                    _househire_instance = new Velvotia.Config.HousehireSettings();
                }
                return _househire_instance;
            }
        }

        /// <summary>
        /// Housesale's settings object is separate from Salesucc's. Changing one does not affect
        /// the other, even though both are about sales data.
        /// </summary>
        private static Velvotia.Config.HousesaleSettings _housesale_instance;
        public static Velvotia.Config.HousesaleSettings Housesale
        {
            get
            {
                if (_housesale_instance == null)
                {
                    _housesale_instance = new Velvotia.Config.HousesaleSettings();
                }
                return _housesale_instance;
            }
        }
        
        private static Velvotia.Config.ImagesSettings _images_instance;
        public static Velvotia.Config.ImagesSettings Images
        {
            get
            {
                if (_images_instance == null)
                {
                    _images_instance = new Velvotia.Config.ImagesSettings();
                }
                return _images_instance;
            }
        }

        private static Velvotia.Config.JjrSettings _jjr_instance;
        public static Velvotia.Config.JjrSettings Jjr
        {
            get
            {
                if (_jjr_instance == null)
                {
                    _jjr_instance = new Velvotia.Config.JjrSettings();
                }
                return _jjr_instance;
            }
        }

        private static Velvotia.Config.NotifySettings _notify_instance;
        public static Velvotia.Config.NotifySettings Notify
        {
            get
            {
                if (_notify_instance == null)
                {
                    _notify_instance = new Velvotia.Config.NotifySettings();
                }
                return _notify_instance;
            }
        }

        private static Velvotia.Config.PublicInfoSettings _publicInfo_instance;
        public static Velvotia.Config.PublicInfoSettings PublicInfo
        {
            get
            {
                if (_publicInfo_instance == null)
                {
                    _publicInfo_instance = new Velvotia.Config.PublicInfoSettings();
                }
                return _publicInfo_instance;
            }
        }

        private static Velvotia.Config.RoleSettings _role_instance;
        public static Velvotia.Config.RoleSettings Role
        {
            get
            {
                if (_role_instance == null)
                {
                    _role_instance = new Velvotia.Config.RoleSettings();
                }
                return _role_instance;
            }
        }

        private static Velvotia.Config.SaleAgreementSettings _saleAgreement_instance;
        public static Velvotia.Config.SaleAgreementSettings SaleAgreement
        {
            get
            {
                if (_saleAgreement_instance == null)
                {
                    _saleAgreement_instance = new Velvotia.Config.SaleAgreementSettings();
                }
                return _saleAgreement_instance;
            }
        }

        private static Velvotia.Config.SalelogSettings _salelog_instance;
        public static Velvotia.Config.SalelogSettings Salelog
        {
            get
            {
                if (_salelog_instance == null)
                {
                    _salelog_instance = new Velvotia.Config.SalelogSettings();
                }
                return _salelog_instance;
            }
        }

        private static Velvotia.Config.SalesuccSettings _salesucc_instance;
        /// <summary>
        /// Salesucc.Settings reads this property on every cached query and every CacheData call. So
        /// after the first read, its EnableCaching and CacheDuration come from this one kept
        /// instance.
        /// </summary>
        public static Velvotia.Config.SalesuccSettings Salesucc
        {
            get
            {
                // The settings object is created on first use and not at startup, so any work its
                // constructor does happens during the first request that touches Salesucc caching.
                if (_salesucc_instance == null)
                {
                    _salesucc_instance = new Velvotia.Config.SalesuccSettings();
                }
                return _salesucc_instance;
            }
        }

        private static Velvotia.Config.UserSettings _user_instance;
        public static Velvotia.Config.UserSettings User
        {
            get
            {
                // There is no null check here. Every read builds a new UserSettings and overwrites
                // the field, so two reads never return the same reference, and changes made to one
                // instance are not seen through later reads.
                _user_instance = new Velvotia.Config.UserSettings();
                return _user_instance;
            }
        }

        private static Velvotia.Config.UserrecSettings _userrec_instance;
        public static Velvotia.Config.UserrecSettings Userrec
        {
            get
            {
                if (_userrec_instance == null)
                {
                    _userrec_instance = new Velvotia.Config.UserrecSettings();
                }
                return _userrec_instance;
            }
        }

        private static Velvotia.Config.PubClassSettings _pubclass_instance;
        /// <summary>
        /// The field name uses lowercase "pubclass" while the property is PubClass. The pattern is
        /// the same as the others: create once, then return the kept instance.
        /// </summary>
        public static Velvotia.Config.PubClassSettings PubClass
        {
            get
            {
                if (_pubclass_instance == null)
                {
                    _pubclass_instance = new Velvotia.Config.PubClassSettings();
                }
                return _pubclass_instance;
            }
        }
    }
}

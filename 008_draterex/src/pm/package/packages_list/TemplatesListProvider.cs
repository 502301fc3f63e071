/*
 * Keeps the template packages of the signed-in user for the host given by mso.MsoHost.Host. When a
 * user is loaded, it reads that user's packages through PackagesListService, keeps only the
 * pack_template ones, and raises OnTemplatesLoaded. The getters then serve that list, which is
 * empty until the first load.
 */
using draterex.core.account.events;
using draterex.core.account.contracts;
using draterex.pm.package.contracts;
using draterex.pm.package.packages_list;
using draterex.pm.package.packages_reg;
using draterex.pm.package.packages_reg.contracts;
using draterex.pp.templates.packages;
using System;
using System.ComponentModel.Composition;
using System.Linq;

namespace draterex.pm.package.packages_list
{
    [Export]
    public class TemplatesListProvider : IOnUserLoaded
    {
        private PackageReg[] templates = Array.Empty<PackageReg>();

        public event EventHandler OnTemplatesLoaded;

        [Import]
        public PackagesListService packagesListService { get; set; }

        public void OnUserLoaded(UserInfo user)
        {
            // With no user there is nothing to load, and the previous list stays.
            if (user == null) return;

            // The email keys the registry lookup, so the load cannot go on without it.
            if (string.IsNullOrEmpty(user.Email))
                throw new Exception("User email is required to load templates.");

            LoadTemplates(user.Email);
        }

        private void LoadTemplates(string userEmail)
        {
            // The list is replaced as a whole, so readers get either the old array or the new one.
            templates = packagesListService.GetPackagesByHost(userEmail, mso.MsoHost.Host)
                .Where(p => p.Type == EnumPackageType.pack_template)
                .ToArray();

            OnTemplatesLoaded?.Invoke(this, EventArgs.Empty);
        }

        public PackageReg[] GetAllTemplates() => templates;

        /// <summary>
        /// An out-of-range index returns null; for example, index 3 in a three-item list.
        /// </summary>
        public PackageReg GetTemplateByIndex(int index)
        {
            if (index >= 0 && index < templates.Length)
            {
                return templates[index];
            }

            return null;
        }

        public PackageReg GetTemplateById(string id)
        {
            // Matches the id exactly and case-sensitively; returns null when no template matches.
            return templates.FirstOrDefault(t => t.Id == id);
        }
    }
}

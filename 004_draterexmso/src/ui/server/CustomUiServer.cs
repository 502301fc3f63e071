/*
 * Acts as the ribbon extensibility object that Office calls. It is exported through MEF, so
 * composition fills in its imported XML provider, ribbon holder and image service. GetCustomUI
 * returns the ribbon XML, and OnLoad stores the ribbon interface. LoadImage asks the image
 * service. Most other callbacks find the control by ribbon id in the shared registry and forward
 * to that control's matching Internal method. Getters report failures through ExceptionInspector
 * and rethrow, except GetEnabled, which returns false. Action and change handlers report and
 * swallow the exception, so it does not propagate to Office.
 */
using System;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using draterex.infra.exceptions;
using draterex.mso.ui.server;
using Microsoft.Office.Core;

namespace draterex.mso.ui.server
{
    /// <summary>
    /// ComVisible lets Office call these public callbacks by name over COM. The Export attribute
    /// makes MEF supply this class wherever IRibbonExtensibility is requested.
    /// </summary>
    [ComVisible(true)]
    [Export(typeof(IRibbonExtensibility))]
    public class CustomUiServer : IRibbonExtensibility
    {
        [Import]
        private CustomUiXmlProvider UiCustomBuilder { get; set; }

        /// <summary>
        /// Delegates entirely to the provider, which returns null when the XML cannot be built or
        /// validated.
        /// </summary>
        public string GetCustomUI(string ribbonID) => 
            UiCustomBuilder.GetCustomUI(ribbonID);

        [Import]
        UtilsControls UiRibbon { get; set; }

        /// <summary>
        /// Office calls this through the customUI onLoad attribute. Storing the IRibbonUI in
        /// UtilsControls.Ribbon makes it reachable outside this callback.
        /// </summary>
        public void OnLoad(IRibbonUI ribbon)
        {
            draterex.infra.services.logging.Log.Debug("CustomUiServer: Main Controller initilalised.");
            UiRibbon.Ribbon = ribbon;
        }

        [Import]
        private UiImageService UiImages { get; set; }

        #region Ribbon callback methods

        /// <summary>
        /// Serves the customUI loadImage callback. An unknown name gives null from the service
        /// rather than an exception.
        /// </summary>
        public System.Drawing.Bitmap LoadImage(string imageName)
        {
            try
            {
                return UiImages.LoadImage(imageName);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, imageName);
                // A bare throw rethrows the same exception after the image name has been passed
                // along as context.
                throw;
            }
        }

        public string GetDescription(IRibbonControl control)
        {
            try
            {
                // If control.Id is not in the registry, GetUxControlById returns null and this
                // member call throws a NullReferenceException. The catch then reports it under the
                // name "unidentified control" before rethrowing.
                return GetUxControlById(control.Id).GetDescriptionInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public bool GetEnabled(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetEnabledInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                // Returning false instead of rethrowing means a control whose enabled state cannot
                // be computed, including an unregistered one, appears disabled.
                return false;
            }
        }

        public stdole.IPictureDisp GetImage(IRibbonControl control)
        {
            try
            {
                // Returns an OLE picture, while the per-item image callback further down returns a
                // Bitmap.
                return GetUxControlById(control.Id).GetImageInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetImageMso(IRibbonControl control)
        {
            try
            {
                // Supplies the name of a built-in Office image rather than image data.
                return GetUxControlById(control.Id).GetImageMsoInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetLabel(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetLabelInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetHelperText(IRibbonControl control)
        {
            try
            {

                return GetUxControlById(control.Id).GetHelperTextInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetKeytip(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetKeytipInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public RibbonControlSize GetSize(IRibbonControl control)
        {
            try
            {

                // Returns the enum Office uses to choose between normal and large control size.
                return GetUxControlById(control.Id).GetSizeInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetScreentip(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetScreentipInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetSupertip(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetSupertipInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public bool GetVisible(IRibbonControl control)
        {
            try
            {
                // Unlike GetEnabled, a failure here reaches Office after it is reported.
                return GetUxControlById(control.Id).GetVisibleInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public int GetItemCount(IRibbonControl control)
        {
            try
            {

                // Office asks for the item count first, then calls the per-item callbacks with
                // indexes from 0 to count minus one. Any range checking is left to the control's
                // Internal methods.
                return GetUxControlById(control.Id).GetItemCountInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetItemID(IRibbonControl control, int index)
        {
            try
            {

                // The index is forwarded unchanged, so each item id must line up with the label,
                // image and tips returned for the same index.
                return GetUxControlById(control.Id).GetItemIDInternal(index);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public System.Drawing.Bitmap GetItemImage(IRibbonControl control, int index)
        {
            try
            {
                return GetUxControlById(control.Id).GetItemImageInternal(index);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetItemLabel(IRibbonControl control, int index)
        {
            try
            {
                return GetUxControlById(control.Id).GetItemLabelInternal(index);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetItemScreenTip(IRibbonControl control, int index)
        {
            try
            {
                return GetUxControlById(control.Id).GetItemScreenTipInternal(index);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetItemSuperTip(IRibbonControl control, int index)
        {
            try
            {

                return GetUxControlById(control.Id).GetItemSuperTipInternal(index);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }
        public string GetSelectedItemID(IRibbonControl control)
        {
            try
            {
                // A selection can be reported by id or by index. Which one Office uses depends on
                // the callback the ribbon XML names.
                return GetUxControlById(control.Id).GetSelectedItemIDInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public int GetSelectedItemIndex(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetSelectedItemIndexInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public void CollectionOnAction(IRibbonControl control, string selectedId, int selectedIndex)
        {
            try
            {
                // Selection errors are reported but not rethrown, so Office sees the call as
                // completed.
                GetUxControlById(control.Id).CollectionOnActionInternal(selectedId, selectedIndex);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }

        public string GetText(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetTextInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public void OnChange(IRibbonControl control, string text)
        {
            try
            {
                // Receives the new text entered in an edit or combo box. Failures are reported and
                // dropped.
                GetUxControlById(control.Id).OnChangeInternal(text);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }

        public bool GetPressed(IRibbonControl control)
        {
            try
            {
                // GetPressed reports the current toggle state, and ToggleOnAction below receives
                // the new state after a click.
                return GetUxControlById(control.Id).GetPressedInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public void ToggleOnAction(IRibbonControl control, bool pressed)
        {
            try
            {
                GetUxControlById(control.Id).ToggleOnActionInternal(pressed);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }

        public bool GetShowImage(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetShowImageInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public bool GetShowLabel(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetShowLabelInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public void OnAction(IRibbonControl control)
        {
            try
            {
                // Handles button clicks. Exceptions are reported and swallowed, like the other
                // action handlers.
                GetUxControlById(control.Id).OnActionInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }

        public void OnActionRepurposed(IRibbonControl control, ref bool CancelDefault)
        {
            try
            {
                // CancelDefault is passed by reference so the control can set it to suppress the
                // repurposed built-in command. If the control throws, the flag keeps whatever
                // value it held at that point.
                GetUxControlById(control.Id).OnActionRepurposedInternal(ref CancelDefault);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }

        public void OnItemSelection(IRibbonControl control, string itemID, int itemIndex)
        {
            try
            {
                // Office supplies both the chosen item's id and its index.
                GetUxControlById(control.Id).OnItemSelectionInternal(itemID, itemIndex);
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
            }
        }
        #endregion

        public string GetContent(IRibbonControl control)
        {
            try
            {
                // Returns the XML content for a dynamic menu. The callbacks after the region
                // follow the same report-and-rethrow pattern.
                return GetUxControlById(control.Id).GetContentInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public int GetItemHeight(IRibbonControl control)
        {
            try
            {
                // Item height and width are gallery item dimensions in pixels.
                return GetUxControlById(control.Id).GetItemHeightInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public int GetItemWidth(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetItemWidthInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

        public string GetTitle(IRibbonControl control)
        {
            try
            {
                return GetUxControlById(control.Id).GetTitleInternal();
            }
            catch (Exception ex)
            {
                ExceptionInspector.Inspect(ex, GetUxControlNameById(control.Id));
                throw;
            }
        }

		/// <summary>
		/// Returns null for an unknown id instead of throwing KeyNotFoundException, so the failure
		/// surfaces at the member call inside each callback's try block.
		/// </summary>
		private UxControl GetUxControlById(string controlId) => CustomUiRegistry.Registry.ContainsKey(controlId) ? CustomUiRegistry.Registry[controlId] : null;
		/// <summary>
		/// Used only for error context. It gives the runtime type name of the registered control,
		/// or "unidentified control" when the id is absent.
		/// </summary>
		private string GetUxControlNameById(string controlId) => GetUxControlById(controlId)?.GetType().Name ?? "unidentified control";
	}
}

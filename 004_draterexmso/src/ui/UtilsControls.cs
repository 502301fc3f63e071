/*
 * Holds the ribbon handle and forwards invalidate and tab-activation requests to it. Controls
 * given by type are resolved to ids through CustomUiRegistry.Registry by exact runtime type match.
 * Ribbon errors are swallowed or only logged, so a failed call never reaches the caller.
 * ActivateTabWithRetry waits and looks once more when the type is not registered yet.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using draterex.mso.ui.server;

namespace draterex.mso.ui {
    [Export]
    public class UtilsControls {
        /// <summary>
        /// Counts failed lookups of one activation; it is reset on a hit and when the retry gives
        /// up, so each later activation gets its retry too.
        /// </summary>
        private int tabActivateTryCount = 0;

        /// <summary>
        /// The getter is private, so outside code can only assign the ribbon. Until it is assigned,
        /// the ribbon calls here are skipped by the null checks.
        /// </summary>
        public Microsoft.Office.Core.IRibbonUI Ribbon { private get; set; }

        public void InvalidateRibbon() {
            try { Ribbon?.Invalidate(); } catch (Exception) { }
        }

        public void InvalidateRibbonControl(string id) {
            try { Ribbon?.InvalidateControl(id); }
            catch (Exception) { }
        }

        public void InvalidateRibbonControl(Type controlType) {
            // GetType() equality means a subclass of controlType does not match. Zero or several
            // matches invalidate nothing.
            if (CustomUiRegistry.Registry.Count > 0) {
                var controls = CustomUiRegistry.Registry
                    .Where(c => c.Value.GetType() == controlType).ToList();
                if (controls.Count == 1) {
                    string ctrlId = controls.Single().Value.Id;
                    InvalidateRibbonControl(ctrlId);
                }
            }
        }

        public void ActivateTab(string tabName, bool isMsoTab = false) {
            if (Ribbon != null) {
                try {
                    if (isMsoTab) {
                        Ribbon.ActivateTabMso(tabName);
                    } else {
                        Ribbon.ActivateTab(tabName);
                    }
                } catch (COMException e) {
                    Log.Error(e);
                } catch (Exception e) {
                    Log.Info("ActivateTab: " + tabName);
                    Log.Error(e);
                }
            }
        }

        public void ActivateTab(Type controlType) {
            // SingleOrDefault throws InvalidOperationException when two entries share the type.
            // With no match, the default pair's Key is null and nothing is activated.
            var ctrl_id = CustomUiRegistry.Registry.SingleOrDefault(i => i.Value.GetType() == controlType).Key;
            if (ctrl_id != null) {
                ActivateTab(ctrl_id);
            }
        }

        /// <summary>
        /// Trace: a first miss sets the count to 1 and schedules a retry after 700 ms. A second
        /// miss reaches 2, resets to 0 and stops, so there are at most two lookups per activation.
        /// </summary>
        public void ActivateTabWithRetry(Type controlType) {
            var ctrl_id = CustomUiRegistry.Registry.SingleOrDefault(i => i.Value.GetType() == controlType).Key;
            if (ctrl_id != null) {
                tabActivateTryCount = 0;
                ActivateTab(ctrl_id);
            } else {
                tabActivateTryCount++;
                if (tabActivateTryCount < 2) {
                    draterex.utils.procs.TimerUtils.SetTimeout(700, () => ActivateTabWithRetry(controlType));
                } else {
                    tabActivateTryCount = 0;
                }
            }
        }
    }
}

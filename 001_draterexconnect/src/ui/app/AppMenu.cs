/*
 * Builds the tray context menu from the ITrayCommand exports that AppContainer.GetAll returns. If
 * resolving them throws, it falls back to a single exit command. Items are added in ascending
 * SortIndex order, and each one is preceded by its command's separator when the command supplies
 * one.
 */
using draterex.connect.ui.commands;
using draterex.connect.ui.models;
using draterex.infra;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using draterex.infra.services.logging;
using System.Windows.Forms;

namespace draterex.connect.ui.app
{
    [Export]
    internal class AppMenu : ContextMenuStrip
    {

        private List<ITrayCommand> commands { get; set; } = null;

        public AppMenu()
        {
            Cursor = Cursors.Hand;

            TryGetCommands();
        }

        private void TryGetCommands()
        {
            try
            {
                commands = AppContainer.GetAll<ITrayCommand>();
            }
            catch (Exception ex)
            {
                Log.Error(ex);

                commands = new List<ITrayCommand>
                {
                    new AppExit()
                };
            }

            // This runs after both the success and the failure branch, so the menu is filled even
            // when resolving the commands fails.
            PopulateContextMenu();
        }

        private void PopulateContextMenu()
        {
            Log.Debug("Populating tray menu... commands count: " + (commands?.Count() ?? 0).ToString());
            if (commands == null || commands.Count() == 0) return;

            // OrderBy is stable, so commands with equal SortIndex keep the order in which they
            // were returned.
            foreach (var command in commands.OrderBy(a => a.SortIndex))
            {
                if (command is ITrayCommandSeparated)
                    if ((command as ITrayCommandSeparated).Separator != null) Items.Add((command as ITrayCommandSeparated).Separator);

                command.MenuItem.Margin = new Padding(3);
                Items.Add(command.MenuItem);
            }
        }
    }
}

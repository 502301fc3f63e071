/*
 * Data holder pairing an event action name with an application version.
 */
using System;

namespace draterex.core.services.ga
{
    public class GAEvent
    {
        public String EventAction { get; set; }
        public String AppVersion { get; set; }
    }
}

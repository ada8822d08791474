using System;

namespace Zalvitec.ixleVan.Facade.DTO
{
    /// <summary>
    /// Has no DTOBase parent, so Key is the only field that identifies a ruleset.
    /// </summary>
    [Serializable]
    public class HostFirewallRulesetDTO
    {
        //<![CDATA[
        //Unique identifier of the ruleset. Since the key property is used to uniquely identify the ruleset, it is therefore a required property 
        //and must be specified when creating and updating host firewall rulesets. The key value is defined by the server.
        //]]>
        public string Key {get; set;}
        //<![CDATA[
        //displayed name of the service
        //]]>
        public string Label{get; set;}

        // <![CDATA[
        // If the ruleset is enabled.
        // ]]>
        public bool Enabled{get; set;}
        // <![CDATA[
        // If the ruleset is required
        // ]]>
        public bool Required{get; set;}
        /// <summary>
        /// Left null unless assigned, since nothing here sets a default.
        /// </summary>
        public string Service{get; set;}

    }
}

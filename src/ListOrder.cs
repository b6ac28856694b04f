using System;
using Microsoft.SharePoint;
 
namespace ObteTro.CustomActions
{
    /// <summary>
    /// Feature receiver that, on activation, makes an existing Order field visible in generic,
    /// task, Gantt task and contact lists and gives each such list a view sorted by that field.
    /// </summary>
    class ListOrder : SPFeatureReceiver
    {
        private const string cfldOrder = "Order";
        private const string csviewOrder = "By Order";
 
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            var spWeb = (SPWeb)properties.Feature.Parent;
 
            // Lists are reached by index; any list that throws is skipped and the loop
            // goes on.
            Exception error = null;
            for (int l = 0; l < spWeb.Lists.Count; l++)
            {
                try
                {
                    var spList = spWeb.Lists[l];
 
                    if (spList.BaseTemplate == SPListTemplateType.GenericList
                        || spList.BaseTemplate == SPListTemplateType.Tasks 
                        || spList.BaseTemplate == SPListTemplateType.GanttTasks
                        || spList.BaseTemplate == SPListTemplateType.Contacts)
                    {
                        if(spList.Fields.ContainsField(cfldOrder))
                        {
                            var fld = spList.Fields[cfldOrder];
                            // Hidden is flipped by editing the schema text, whatever the case of TRUE.
                            fld.SchemaXml = fld.SchemaXml.Replace("Hidden=\"TRUE\"", "Hidden=\"FALSE\"", StringComparison.OrdinalIgnoreCase);
                            // The field shows in list forms and views once unhidden, but stays off
                            // the list settings page.
                            fld.ShowInListSettings = false;
                            fld.Update();
 
                            SPView spView = null;
 
                            foreach (SPView v in spList.Views)
                            {
                                // The title match is case-sensitive; if several views share the
                                // title, the last one found is reused.
                                if(v.Title.Equals(csviewOrder)) spView = v;    
                            }
 
                            // A missing view is cloned from the default view, with a 100-row
                            // limit, paging on, and not made the default.
                            if (spView == null) spView = spList.DefaultView.Clone(csviewOrder, 100, true, false);
                            // This replaces the whole query, so any filter copied from the default
                            // view is dropped.
                            spView.Query = "<OrderBy><FieldRef Name ='Order'/></OrderBy>";
                            spView.Update();
                        }      
                    }
                }
                catch (Exception e) { error = e; }
            }
            if (error != null) throw new AggregateException(error);
        }
 
        /// <summary>
        /// Deactivation leaves the fields and views as they are.
        /// </summary>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }
 
        public override void FeatureInstalled(SPFeatureReceiverProperties properties)
        {
            throw new Exception("The method or operation is not implemented.");
        }
 
        public override void FeatureUninstalling(SPFeatureReceiverProperties properties)
        {
            throw new Exception("The method or operation is not implemented.");
        }
    }
}

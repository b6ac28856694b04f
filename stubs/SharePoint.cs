// A plain in-memory stand-in for the part of SharePoint, the host, that ListOrder calls.
using System.Collections.Generic;
using System.Xml.Linq;

namespace Microsoft.SharePoint
{
    public abstract class SPFeatureReceiver
    {
        public abstract void FeatureActivated(SPFeatureReceiverProperties properties);
        public abstract void FeatureDeactivating(SPFeatureReceiverProperties properties);
        public abstract void FeatureInstalled(SPFeatureReceiverProperties properties);
        public abstract void FeatureUninstalling(SPFeatureReceiverProperties properties);
    }

    public class SPFeatureReceiverProperties
    {
        public SPFeature Feature = new();
    }

    public class SPFeature
    {
        public object Parent;
    }

    public class SPWeb
    {
        public List<SPList> Lists = new();
    }

    public enum SPListTemplateType { GenericList, DocumentLibrary, Contacts, Tasks, GanttTasks }

    public class SPList
    {
        public SPListTemplateType BaseTemplate;
        public SPFieldCollection Fields = new();
        public List<SPView> Views = new();
        public SPView DefaultView;

        public SPList(SPListTemplateType template)
        {
            BaseTemplate = template;
            Views.Add(DefaultView = new SPView { List = this, Title = "All Items" });
        }
    }

    public class SPFieldCollection : List<SPField>
    {
        public bool ContainsField(string title)
        {
            return this[title] != null;
        }

        public SPField this[string title]
        {
            // A missing title gives null in this stub, unlike SharePoint's indexer, which throws.
            get { return Find(f => (string)XElement.Parse(f.SchemaXml).Attribute("DisplayName") == title); }
        }
    }

    public class SPField
    {
        public string SchemaXml;
        public bool ShowInListSettings = true;

        public void Update()
        {
        }
    }

    public class SPView
    {
        public SPList List;
        public string Title;
        public string Query;

        /// <summary>
        /// The row limit, paging and makeDefault arguments are ignored here, unlike SharePoint,
        /// which applies them; the copy gets only the name and this view's query.
        /// </summary>
        public SPView Clone(string name, uint rowLimit, bool paged, bool makeDefault)
        {
            var view = new SPView { List = List, Title = name, Query = Query };
            List.Views.Add(view);
            return view;
        }

        public void Update()
        {
        }
    }
}

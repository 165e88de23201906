using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using qualelia.HD.Client.Files;
using qualelia.HD.Common;
using qualelia.HD.Status.Properties;

internal partial class FormDataOutdated : Form
{
    public FormDataOutdated(List<BackupInfo> fullyOutdated, List<BackupInfo> partlyOutdated)
    {
        InitializeComponent();

        label.Text = Resources.hdstatbki;
        gbFully.Text = Resources.hdstatbkj;
        gbPartly.Text = Resources.hdstatbkk;

        List<Item> fullyitems = new List<Item>();
        fullyOutdated.ForEach(dti => fullyitems.Add(new Item(dti)));
        gridFully.DataSource = fullyitems;

        List<Item> partlyitems = new List<Item>();
        partlyOutdated.ForEach(dti => partlyitems.Add(new Item(dti)));
        gridPartly.DataSource = partlyitems;
    }

    public FormDataOutdated(List<DatItem> fullyOutdated, List<DatItem> partlyOutdated)
    {
        InitializeComponent();

        label.Text = Resources.hdstatbnb;
        gbFully.Text = Resources.hdstatbnc;
        gbPartly.Text = Resources.hdstatbnd;

        List<Item> fullyitems = new List<Item>();
        fullyOutdated.ForEach(dti => fullyitems.Add(new Item(dti)));
        gridFully.DataSource = fullyitems;

        List<Item> partlyitems = new List<Item>();
        partlyOutdated.ForEach(dti => partlyitems.Add(new Item(dti)));
        gridPartly.DataSource = partlyitems;
    }

    class Item
    {
        string dir;
        TimeRangeUtc range;

        public Item(BackupInfo backup)
        {
            dir = backup.Path.Dir;
            range = backup.RangeRaw;
        }
        public Item(DatItem dat)
        {
            dir = dat.Path;
            range = dat.Range;
        }
        public string Dir { get { return dir; } }
        public TimeRangeUtc Range { get { return range; } }
    }
}

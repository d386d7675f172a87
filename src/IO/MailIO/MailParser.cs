/*
 * Turns each received mail into changes on the shared node lists. Parse picks a handler: data
 * mails flow through ApplyDataMail into the SOLTENIA and its DTK, HUB, repeater and TM children,
 * and camera mails update or create a CAM node. Every handler files the raw mail into a mail
 * buffer. Child nodes copy the SOLTENIA's LastUpdate, so the SOLTENIA fields must be set before
 * any section is read. Battery readings and communication errors produce log entries, and those
 * allowed by AlertMail.AlertConfig are also queued on AlertMail for the caller to send.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalvoLin.Src.IO.CameraMailIO;
using GalvoLin.Src.IO.DataMailIO;
using GalvoLin.Src.Model.Config;
using GalvoLin.Src.Model.Csv;
using GalvoLin.Src.Model.Mail;
using GalvoLin.Src.Model.Node;
using GalvoLin.Src.Model.Other;

namespace GalvoLin.Src.IO.MailIO
{
    /// <summary>
    /// Classifies one mail at a time and applies it to the shared SOLTENIA, TM and camera lists. It also
    /// collects the camera mails and alert logs for the current check.
    /// </summary>
    public class MailParser
    {
        /// <summary>
        /// Shared with MailChecker through Sys, so every change made here is written by its Save.
        /// </summary>
        private readonly LogList logs;
        private readonly CAMList camItems;
        private readonly SOLTENIAList solteniaItems;
        private readonly TMList tmItems;
        private readonly MailBuf mailBufFail;
        private readonly MailBuf mailBufOther;
        /// <summary>
        /// Loaded once in the constructor. It drives camera-mail parsing and supplies the output
        /// defaults for new CAM nodes.
        /// </summary>
        private readonly CameraConfig cameraConfig;

        /// <summary>
        /// Gathers the logs to be sent as one alert mail. Its AlertConfig also supplies the battery
        /// limits and the switches that decide which logs are queued.
        /// </summary>
        public AlertMailCreater AlertMail { get; }

        /// <summary>
        /// Each camera mail that is built and applied is appended after its CAM node is updated.
        /// </summary>
        public List<CameraMailObject> NewCameraMails { get; }

        public MailParser(Sys sys)
        {
            logs = sys.Logs;
            camItems = sys.CAMItems;
            solteniaItems = sys.SOLTENIAItems;
            tmItems = sys.TMItems;
            mailBufFail = sys.MailBufFail;
            mailBufOther = sys.MailBufOther;
            AlertMail = new AlertMailCreater(sys.SysDir);
            NewCameraMails = new List<CameraMailObject>();
            cameraConfig = new CameraConfig(sys.SysDir);
            cameraConfig.Load();
        }

        public void Parse(MailItem mail)
        {
            // Data mail takes precedence over camera mail. Mail that is neither is filed per SOLTENIA
            // when its sender is a known SOLTENIA address, and goes to the shared other buffer
            // otherwise.
            if (DataMailObject.IsDataMail(mail))
            {
                var obj = DataMailObject.Create(mail);
                // A mail that is recognised as a data mail but cannot be built is logged as a mail
                // error and filed in the fail buffer. It is never retried as another kind.
                if (obj != null)
                {
                    JobForDataMail(mail, obj);
                }
                else
                {
                    JobForDataMailFail(mail);
                }
            }
            else if (CameraMailObject.IsCameraMail(mail))
            {
                var obj = CameraMailObject.Create(mail, cameraConfig);
                // A camera mail that cannot be built falls back to the shared other buffer without
                // any log entry.
                if (obj != null)
                {
                    JobForCameraMail(mail, obj);
                }
                else
                {
                    JobForOtherMail(mail);
                }
            }
            else
            {
                if (solteniaItems.Contains(mail.From))
                {
                    // The sender is looked up in the SOLTENIA list, and a match files the mail
                    // into that SOLTENIA's own other buffer.
                    JobForSOLTENIAOtherMail(mail, solteniaItems.FindItem(mail.From));
                }
                else
                {
                    JobForOtherMail(mail);
                }
            }
        }

        private void JobForDataMail(MailItem mail, DataMailObject obj)
        {
            // The mail is filed only after the SOLTENIA and all its sections have been applied.
            var soltenia = ApplyDataMail(obj);
            AddMail(soltenia.MailBufRecv, mail);
        }

        private void JobForDataMailFail(MailItem mail)
        {
            logs.Add(Log.CreateLogMailErr(mail));
            AddMail(mailBufFail, mail);
        }

        private void JobForSOLTENIAOtherMail(MailItem mail, SOLTENIAItem soltenia)
        {
            AddMail(soltenia.MailBufOther, mail);
        }

        private void JobForCameraMail(MailItem mail, CameraMailObject obj)
        {
            var cam = ApplyCameraMail(obj);
            AddMail(cam.MailBufRecv, mail);
            NewCameraMails.Add(obj);
        }

        private void JobForOtherMail(MailItem mail)
        {
            AddMail(mailBufOther, mail);
        }

        /// <summary>
        /// A CAM is found by serial number. A new one takes IsOutput and OutputLimit from the
        /// camera config and is filled before Add. An existing one is updated in place, and then
        /// OnItemUpdated is raised.
        /// </summary>
        private CAMItem ApplyCameraMail(CameraMailObject obj)
        {
            var item = camItems.GetItem(obj.SerialNum);
            if (item == null)
            {
                item = camItems.CreateItem(obj.SerialNum);
                item.IsOutput = cameraConfig.IsOutputDefault;
                item.OutputLimit = cameraConfig.OutputLimitDefault;
                ApplyCAMInfo(obj, item);
                camItems.Add(item);
            }
            else
            {
                ApplyCAMInfo(obj, item);
                item.OnItemUpdated();
            }
            return item;
        }

        private void ApplyCAMInfo(CameraMailObject obj, CAMItem cam)
        {
            cam.MailAddress = obj.From;
            // Camera time only moves forward, so an older mail arriving late does not roll it
            // back. SOLTENIA time, set in ApplySOLTENIAInfo, is overwritten unconditionally.
            if (cam.LastUpdate < obj.CreateTime)
            {
                cam.LastUpdate = obj.CreateTime;
            }
        }

        private SOLTENIAItem ApplyDataMail(DataMailObject obj)
        {
            // A new SOLTENIA is filled before Add, and an existing one gets OnItemUpdated after
            // its header fields change. Both paths then run the same status steps.
            var item = solteniaItems.GetItem(obj.SolteniaHeader.SerialNum);
            if (item == null)
            {
                item = solteniaItems.CreateItem(obj.SolteniaHeader.SerialNum);
                ApplySOLTENIAInfo(obj, item);
                solteniaItems.Add(item);
            }
            else
            {
                ApplySOLTENIAInfo(obj, item);
                item.OnItemUpdated();
            }
            // The order matters. Sections carrying the new timestamp are applied, errors are read,
            // and the status is fixed last. InitStatus clears flags on children whose LastUpdate
            // differs from the SOLTENIA's, so children not reported in this mail drop their update
            // flag.
            InitStatus(item);
            ReadSections(obj, item);
            ReadERRSections(obj, item);
            OnStatusFixed(item);

            return item;
        }

        private void ApplySOLTENIAInfo(DataMailObject obj, SOLTENIAItem soltenia)
        {
            soltenia.MailAddress = obj.From;
            // Every child apply below copies this LastUpdate, so it must be set before
            // ReadSections. Example: a mail created at 10:00 gives the SOLTENIA and each reported
            // child a LastUpdate of 10:00, while InitStatus clears the flags on children still at
            // an earlier time.
            soltenia.LastUpdate = obj.CreateTime;
            var header = obj.SolteniaHeader;
            soltenia.Interval = header.Interval;
            soltenia.BaseHour = header.BaseHour;

            // Version and battery are taken from the first section whose product is SOLTENIA. A mail
            // without one leaves both unchanged.
            var sect = obj.Sections.GetEnum().FirstOrDefault(x => x.Product == "SOLTENIA") as SOLTENIASection;
            if (sect != null)
            {
                soltenia.Version = sect.Version;
                ApplyBattValue(soltenia, sect.BattValue);
                AddBattValue(soltenia.CsvBufBatt, soltenia.LastUpdate, sect.BattValue);
            }
        }

        /// <summary>
        /// The comparison is exact equality, so a child's flag survives only when that child was
        /// stamped with the same CreateTime. TM nodes are reached through the SOLTENIA's link path,
        /// not through its own lists.
        /// </summary>
        private void InitStatus(SOLTENIAItem soltenia)
        {
            foreach (var x in soltenia.DTKItems.GetEnum())
            {
                if (x.LastUpdate != soltenia.LastUpdate)
                {
                    x.ClearUpdateFlag();
                }
            }

            foreach (var x in soltenia.HUBItems.GetEnum())
            {
                if (x.LastUpdate != soltenia.LastUpdate)
                {
                    x.ClearUpdateFlag();
                }
            }

            foreach (var x in soltenia.RPTItems.GetEnum())
            {
                if (x.LastUpdate != soltenia.LastUpdate)
                {
                    x.ClearUpdateFlag();
                }
            }

            foreach (var x in tmItems.GetEnum(soltenia.LinkPath))
            {
                if (x.LastUpdate != soltenia.LastUpdate)
                {
                    x.ClearUpdateFlag();
                }
            }
        }

        /// <summary>
        /// Dispatch is by product text. ALK, ALU and RPT share the repeater handler, and any
        /// product not listed is skipped here. The SOLTENIA section is read in ApplySOLTENIAInfo,
        /// and ERR sections are read in ReadERRSections.
        /// </summary>
        private void ReadSections(DataMailObject obj, SOLTENIAItem soltenia)
        {
            foreach (var sect in obj.Sections.GetEnum())
            {
                switch (sect.Product)
                {
                    case "DTK":
                        ApplyDTKSection(obj, soltenia, sect as DTKSection);
                        break;
                    case "HUB":
                        ApplyHUBSection(obj, soltenia, sect as HUBSection);
                        break;
                    case "ALK":
                    case "ALU":
                    case "RPT":
                        ApplyRPTSection(obj, soltenia, sect as RPTSection);
                        break;
                    case "TML":
                        ApplyTMLSection(obj, soltenia, sect as TMLSection);
                        break;
                }
            }
        }

        /// <summary>
        /// Enabled and Route are copied on every report. Version, battery, LastUpdate and error
        /// clearing happen only for an enabled DTK, so a disabled one keeps its earlier values and
        /// its earlier LastUpdate.
        /// </summary>
        private void ApplyDTKSection(DataMailObject obj, SOLTENIAItem soltenia, DTKSection sect)
        {
            var dtk_list = soltenia.DTKItems;
            var item = dtk_list.GetItem(sect.SerialNum);
            if (item == null)
            {
                item = dtk_list.CreateItem(sect.SerialNum);
                item.Enabled = sect.Enabled;
                item.Route = sect.Route;

                if (item.Enabled)
                {
                    ApplyDTKProperty(obj, soltenia, item, sect);
                }
                dtk_list.Add(item);
            }
            else
            {
                item.Enabled = sect.Enabled;
                item.Route = sect.Route;

                if (item.Enabled)
                {
                    ApplyDTKProperty(obj, soltenia, item, sect);
                }
                item.OnItemUpdated();
            }
        }

        private void ApplyDTKProperty(DataMailObject obj, SOLTENIAItem soltenia, DTKItem dtk, DTKSection sect)
        {
            dtk.Enabled = true;
            dtk.Version = sect.Version;
            dtk.LastUpdate = soltenia.LastUpdate;
            ApplyBattValue(dtk, sect.BattValue);
            AddBattValue(dtk.CsvBufBatt, soltenia.LastUpdate, sect.BattValue);
            // The report itself shows that the node is reachable, so stored errors on its path are
            // dropped unless this mail's ERR sections still name that path.
            ClearError(obj, soltenia, dtk.LinkPath);
        }

        private void ApplyHUBSection(DataMailObject obj, SOLTENIAItem soltenia, HUBSection sect)
        {
            // A HUB is keyed by its serial, while its path is built from the SOLTENIA serial, the
            // node ID and the hub number. For a new HUB the link list is updated before Add. For
            // an existing one it is updated only when the path changed, and its LinkPath is then
            // relinked.
            var path = CreateLinkPath(soltenia.SerialNum, sect.NodeID, sect.HubNum);
            var hub_num = sect.SerialNum;
            var hub_list = soltenia.HUBItems;
            var item = hub_list.GetItem(hub_num);
            if (item == null)
            {
                item = hub_list.CreateItem(hub_num, path);
                ApplyHUBProperty(obj, soltenia, item, sect);
                hub_list.UpdateLinkList(hub_num, path);
                hub_list.Add(item);
            }
            else
            {
                ApplyHUBProperty(obj, soltenia, item, sect);
                if (!item.LinkPath.Equals(path))
                {
                    hub_list.UpdateLinkList(hub_num, path);
                    item.LinkPath.LinkTo(path);
                }
                item.OnItemUpdated();
            }
        }

        private void ApplyHUBProperty(DataMailObject obj, SOLTENIAItem soltenia, HUBItem hub, HUBSection sect)
        {
            hub.Version = sect.Version;
            hub.LastUpdate = soltenia.LastUpdate;
            ApplyBattValue(hub, sect.BattValue);
            AddBattValue(hub.CsvBufBatt, soltenia.LastUpdate, sect.BattValue);
            ClearError(obj, soltenia, hub.LinkPath);
        }

        private void ApplyTMLSection(DataMailObject obj, SOLTENIAItem soltenia, TMLSection sect)
        {
            // A TM is keyed by serial and block, and its path adds the port number. A new TM is
            // linked before ApplyTMLProperty, so its error clearing uses the new path. An existing
            // TM runs ApplyTMLProperty on its stored path before any relink.
            var path = CreateLinkPath(soltenia, sect);
            var tm_num = sect.SerialNum;
            var tm_block = sect.Block;
            var item = tmItems.GetItem(tm_num, sect.Block);
            if (item == null)
            {
                item = tmItems.CreateItem(tm_num, tm_block);
                item.LinkPath.LinkTo(path);
                ApplyTMLProperty(obj, soltenia, item, sect);
                tmItems.UpdateLinkList(tm_num, path);
                tmItems.Add(item);
            }
            else
            {
                ApplyTMLProperty(obj, soltenia, item, sect);
                if (!item.LinkPath.Equals(path))
                {
                    tmItems.UpdateLinkList(tm_num, path);
                    item.LinkPath.LinkTo(path);
                }
                item.OnItemUpdated();
            }
        }

        private void ApplyTMLProperty(DataMailObject obj, SOLTENIAItem soltenia, TMItem tm, TMLSection sect)
        {
            tm.Version = sect.Version;
            tm.LastUpdate = soltenia.LastUpdate;

            // Unlike ApplyBattValue, the reading is passed on even when it is 0 and is always
            // judged against BattLimit12. AddBattValue still leaves a 0 reading out of the CSV.
            tm.SetBattValue(sect.BattValue, AlertMail.AlertConfig.BattLimit12);
            if (tm.IsBattLowOccur)
            {
                var log = Log.CreateLogBattLowOccur(tm);
                logs.Add(log);
                if (AlertMail.AlertConfig.IsUseBattLowAlert)
                {
                    AlertMail.AddLog(log);
                }
            }
            if (tm.IsBattLowRecover)
            {
                logs.Add(Log.CreateLogBattLowRecover(tm));
            }
            AddBattValue(tm.CsvBufBatt, soltenia.LastUpdate, sect.BattValue);

            // Header and data lines are optional in a TML section. Without them, the interval and
            // the data buffer stay as they were.
            if (sect.Header != null)
            {
                ApplyTMLHeader(tm, sect.Header);
            }

            if (sect.CsvLines != null)
            {
                ApplyTMLData(tm, sect.CsvLines);
            }

            ClearError(obj, soltenia, tm.LinkPath);
        }

        private void ApplyTMLHeader(TMItem tm, TMLHeader header)
        {
            tm.Interval = header.Interval;
        }

        private void ApplyTMLData(TMItem tm, CsvLine[] lines)
        {
            var csvBuf = tm.CsvBufNama;
            if (!csvBuf.IsLoaded)
            {
                csvBuf.Load();
            }
            csvBuf.AddRange(lines);
        }

        /// <summary>
        /// A repeater is keyed by serial within its SOLTENIA. The product text (ALK, ALU or RPT) is
        /// stored only when the item is created.
        /// </summary>
        private void ApplyRPTSection(DataMailObject obj, SOLTENIAItem soltenia, RPTSection sect)
        {
            var rpt_num = sect.SerialNum;
            var product = sect.Product;
            var rpt_list = soltenia.RPTItems;
            var item = rpt_list.GetItem(rpt_num);
            if (item == null)
            {
                item = rpt_list.CreateItem(rpt_num, product);
                ApplyRPTProperty(obj, soltenia, item, sect);
                rpt_list.Add(item);
            }
            else
            {
                ApplyRPTProperty(obj, soltenia, item, sect);
                item.OnItemUpdated();
            }
        }

        private void ApplyRPTProperty(DataMailObject obj, SOLTENIAItem soltenia, RPTItem rpt, RPTSection sect)
        {
            // Enabled and IsError follow every report, but version, last receive time, LastUpdate
            // and battery change only when the section is marked received. A disabled repeater
            // neither raises nor clears errors.
            rpt.Enabled = sect.Enabled;
            rpt.IsError = sect.IsError;

            if (sect.IsRecv)
            {
                rpt.Version = sect.Version;
                rpt.LastRecv = sect.LastRecv;
                rpt.LastUpdate = soltenia.LastUpdate;
                ApplyBattValue(rpt, sect.BattValue);
                AddBattValue(rpt.CsvBufBatt, soltenia.LastUpdate, sect.BattValue);
            }

            if (sect.Enabled)
            {
                if (sect.IsError)
                {
                    // A repeater disconnect is recorded as an error on the SOLTENIA's own node ID. Its
                    // route runs from the SOLTENIA serial to the repeater serial, with hub and port set
                    // to 0.
                    SnetError err = new SnetError {
                        DstRoute = new int[] { soltenia.SerialNum, sect.SerialNum },
                        DstHubNum = 0,
                        DstPortNum = 0,
                        ErrNodeID = soltenia.SerialNum,
                        ErrHubNum = 0,
                        ErrPortNum = 0,
                        ErrPortIsExt = false,
                        ErrCode = Enum.SnetRet.RptDiscon
                    };
                    // A log is written only when Add returns true. Unlike errors from ERR
                    // sections, this error is never queued on AlertMail.
                    if (soltenia.SnetErrors.Add(err))
                    {
                        var log = Log.CreateLogCommErrOccur(soltenia, err);
                        logs.Add(log);
                    }
                }
                else
                {
                    ClearError(obj, soltenia, rpt.LinkPath);
                }
            }
        }

        private void ReadERRSections(DataMailObject obj, SOLTENIAItem soltenia)
        {
            // Only sections whose runtime type is ERRSection are taken, in the order the mail
            // lists them.
            foreach (var sect in obj.Sections.GetEnum().Where(x => x is ERRSection).Select(x => x as ERRSection))
            {
                ApplyERRSection(soltenia, sect);
            }
        }

        private void ApplyERRSection(SOLTENIAItem soltenia, ERRSection sect)
        {
            var err = new SnetError {
                DstRoute = sect.DstRoute,
                DstHubNum = sect.DstHubNum,
                DstPortNum = sect.DstPortNum,
                ErrNodeID = sect.ErrNodeID,
                ErrHubNum = sect.ErrHubNum,
                ErrPortNum = sect.ErrPortNum,
                ErrPortIsExt = sect.ErrPortIsExt,
                ErrCode = sect.ErrCode
            };
            // Only a newly added error is logged, and it joins the alert mail when error alerts
            // are enabled.
            if (soltenia.SnetErrors.Add(err))
            {
                var log = Log.CreateLogCommErrOccur(soltenia, err);
                logs.Add(log);
                if (AlertMail.AlertConfig.IsUseErrorAlert)
                {
                    AlertMail.AddLog(log);
                }
            }
        }

        private void ClearError(DataMailObject obj, SOLTENIAItem soltenia, LinkPath path)
        {
            // The mail's ERR sections are rebuilt as SnetError values only to test IsMatch against
            // the path. Nothing is stored.
            bool exist = obj.Sections.GetEnum()
                .Where(x => x is ERRSection)
                .Select(x =>
                {
                    var section = x as ERRSection;
                    return new SnetError { DstRoute = section.DstRoute, DstHubNum = section.DstHubNum, DstPortNum = section.DstPortNum, ErrNodeID = section.ErrNodeID,
                        ErrHubNum = section.ErrHubNum, ErrPortNum = section.ErrPortNum, ErrPortIsExt = section.ErrPortIsExt, ErrCode = section.ErrCode };
                })
                .Any(x => x.IsMatch(path));

            if (!exist)
            {
                // Removes errors one at a time until FindError finds none on the path, writing one
                // recovery log per removed error. Example: two stored errors on the path give two
                // Del calls and two logs.
                while (true)
                {
                    var err = soltenia.SnetErrors.FindError(path);
                    if (err == null)
                    {
                        break;
                    }
                    soltenia.SnetErrors.Del(err);
                    logs.Add(Log.CreateLogCommErrRecover(soltenia, err));
                }
            }
        }

        private LinkPath CreateLinkPath(int snum, int dtk, int hub)
        {
            // Node ID 1 maps to 0, so (serial 5, dtk 1, hub 2) becomes (5, 0, 2), the same path as
            // a SOLTENIA-direct link.
            return new LinkPath(snum, (dtk == 1 ? 0 : dtk), hub);
        }

        private LinkPath CreateLinkPath(SOLTENIAItem soltenia, TMLSection sect)
        {
            // Uses the same node-ID rule with the port added, so (serial 5, node 1, hub 2, port 3)
            // becomes (5, 0, 2, 3).
            return new LinkPath(
                soltenia.SerialNum,
                (sect.NodeID == 1 ? 0 : sect.NodeID),
                sect.HubNum,
                sect.PortNum
                );
        }

        private void AddMail(MailBuf mailBuf, MailItem mail)
        {
            // Each buffer is loaded at most once, on first use, and later mails are appended to
            // the loaded contents.
            if (!mailBuf.IsLoaded)
            {
                mailBuf.Load();
            }
            mailBuf.Add(mail);
        }

        private void ApplyBattValue(SW101Base item, int value)
        {
            // A value of 0 is treated as no reading and changes nothing.
            if (value == 0)
            {
                return;
            }

            int battLimit;
            // Readings below 40 are judged against BattLimit03, and all others against
            // BattLimit12. Example: 35 uses BattLimit03, and 40 uses BattLimit12.
            if (value < 40)
            {
                battLimit = AlertMail.AlertConfig.BattLimit03;
            }
            else
            {
                battLimit = AlertMail.AlertConfig.BattLimit12;
            }
            item.SetBattValue(value, battLimit);

            // A low-battery occurrence is always logged and is queued for the alert mail only when
            // battery alerts are on. A recovery is only logged.
            if (item.IsBattLowOccur)
            {
                var log = Log.CreateLogBattLowOccur(item);
                logs.Add(log);
                if (AlertMail.AlertConfig.IsUseBattLowAlert)
                {
                    AlertMail.AddLog(log);
                }
            }
            if (item.IsBattLowRecover)
            {
                logs.Add(Log.CreateLogBattLowRecover(item));
            }
        }

        private void AddBattValue(CsvBufBatt csvBuf, DateTime timestamp, int value)
        {
            if (value == 0)
            {
                return;
            }

            if (!csvBuf.IsLoaded)
            {
                csvBuf.Load();
            }
            // The point is stamped with the time passed in, which every caller here takes from the
            // SOLTENIA's LastUpdate.
            csvBuf.Add(timestamp, value);
        }

        private void OnStatusFixed(SOLTENIAItem soltenia)
        {
            // Runs after the ERR sections are read, so each node's status is fixed with this
            // mail's errors already in place.
            soltenia.OnStatusFixed();
            foreach (var x in soltenia.DTKItems.GetEnum())
            {
                x.OnStatusFixed();
            }
            foreach (var x in soltenia.HUBItems.GetEnum())
            {
                x.OnStatusFixed();
            }
            foreach (var x in soltenia.RPTItems.GetEnum())
            {
                x.OnStatusFixed();
            }
            // Status is fixed for every TM node, not only those linked to this SOLTENIA.
            foreach (var x in tmItems.GetEnum())
            {
                x.OnStatusFixed();
            }
        }
    }
}

// Stand-in for the application server behind StaticVariable.sZENLEREXWebService: runs the
// material application bill operations in-process on the bills kept in the XML file that the
// appSetting DataFile names (relative to the program's folder), made empty on first use.
using System;
using System.Collections;
using System.Configuration;
using System.Data;
using System.IO;

namespace ZENLEREX.WebService
{
    public class ZENLEREXWebService
    {
        // Runs the operation that names InDataSet; a refusal is false with table Exception.
        public bool Execute(DataSet InDataSet, ref DataSet OutDataSet)
        {
            OutDataSet = new DataSet(InDataSet.DataSetName);
            try
            {
                DataTable Bills = ReadBills();
                switch (InDataSet.DataSetName)
                {
                    case "Kf_MaterialApplyBill_ConditionQuery":
                        DataTable ReturnTable = Bills.Clone();
                        ReturnTable.TableName = "ReturnTable";
                        foreach (DataRow Bill in Bills.Rows)
                        {
                            if (Fits(Bill, InDataSet.Tables[0])) ReturnTable.ImportRow(Bill);
                        }
                        OutDataSet.Tables.Add(ReturnTable);
                        return true;
                    case "Kf_MaterialApplyBill_Insert":
                        foreach (DataRow dr in InDataSet.Tables["BillMainDataTable"].Rows)
                        {
                            if (Bills.Rows.Find(dr["ApplyID"]) != null) throw new Exception("申请单号" + dr["ApplyID"] + "已存在");
                            Bills.ImportRow(dr);
                        }
                        break;
                    case "Kf_MaterialApplyBill_Code":
                        foreach (DataRow dr in InDataSet.Tables["BillMainDataTable"].Rows)
                        {
                            DataRow Bill = Bills.Rows.Find(dr["ApplyID"]);
                            if (Bill == null) throw new Exception("申请单号" + dr["ApplyID"] + "不存在");
                            Bill["MaterialCode"] = dr["MaterialCode"];
                        }
                        break;
                    default:
                        throw new NotSupportedException(InDataSet.DataSetName);
                }
                Bills.DataSet.WriteXml(DataFile());
                return true;
            }
            catch (Exception ex)
            {
                OutDataSet.Tables.Add("Exception").Columns.Add("Message");
                OutDataSet.Tables["Exception"].Rows.Add(ex.Message);
                return false;
            }
        }

        private static string DataFile()
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ConfigurationManager.AppSettings["DataFile"]);
        }

        private static DataTable ReadBills()
        {
            DataSet Data = new DataSet("Bills");
            DataTable Bills = Data.Tables.Add("Bill");
            Bills.Columns.Add("ApplyID");
            Bills.Columns.Add("ApplyDate", typeof(DateTime)).DateTimeMode = DataSetDateTime.Unspecified;
            Bills.Columns.Add("MaterialName");
            Bills.Columns.Add("MaterialSpec");
            Bills.Columns.Add("MaterialCode");
            Bills.PrimaryKey = new DataColumn[] { Bills.Columns["ApplyID"] };
            if (File.Exists(DataFile())) Data.ReadXml(DataFile(), XmlReadMode.IgnoreSchema);
            else Data.WriteXml(DataFile());
            return Bills;
        }

        // "like" holds the value, ignoring case; "=" and ">=" compare it in the column's type.
        private static bool Fits(DataRow Bill, DataTable Conditions)
        {
            foreach (DataRow Condition in Conditions.Rows)
            {
                object Value = Bill[Condition["ColumnName"].ToString()];
                switch (Condition["Operator"].ToString())
                {
                    case "like":
                        if (Value.ToString().IndexOf(Condition["Value"].ToString(), StringComparison.OrdinalIgnoreCase) < 0) return false;
                        break;
                    case "=":
                        if (!Value.Equals(Convert.ChangeType(Condition["Value"], Value.GetType()))) return false;
                        break;
                    case ">=":
                        if (Comparer.Default.Compare(Value, Convert.ChangeType(Condition["Value"], Value.GetType())) < 0) return false;
                        break;
                    default:
                        throw new NotSupportedException(Condition["Operator"].ToString());
                }
            }
            return true;
        }
    }
}

using Business;
using Entity;
using EntityAttribute = global::Entity.Attribute;
using System;
using System.Collections.Generic;
using PostSharp.Aspects;
using TaskSchdlr;

namespace RenvoVel
{
    /// <summary>
    /// Every public method is wrapped by the logging aspect, so calls here are logged without
    /// explicit logging code.
    /// </summary>
    [Aspect.LogAspect]
    public class CheckupController
    {
        /// <summary>
        /// Base task name; the postponed task uses this name with "Postpone" appended, so both must
        /// change together.
        /// </summary>
        private static readonly string LORRILIA_HARDWARE_SCAN = "LORRILIAHardwareScan";

        /// <summary>
        /// Auxilia na obtenção das Informações do Gerenciador de Dispositivos.
        /// </summary>
        /// <returns>Lista com informações do Gerenciador de Dispositivos</returns>
        public List<DeviceManagerInfo> GetDeviceManagerInfo()
        {
            List<DeviceManagerInfo> deviceManagerList;
            DeviceManagerBusiness dmb = new DeviceManagerBusiness();
            deviceManagerList = dmb.GetInformation();
            
            // The list is returned either way, but the alert is only refreshed from it when the
            // business object reports valid data; otherwise the "DeviceManager" alert is cleared
            // with null.
            if (dmb.IsValid())
                StaticFields.UpdateAlert(dmb.GetMainAlert(StaticFields.AlertsXML, deviceManagerList), "DeviceManager");
            else
                StaticFields.UpdateAlert(null, "DeviceManager");

            return deviceManagerList;
        }
        
        /// <summary>
        /// Inicia possíveis diagnósticos dependendo do que for selecionado
        /// </summary>
        /// <param name="selectedModuleTokens">Lista com os módulos a serem executados</param>
        public int StartDiag(String selectedModuleTokens)
        {
            DiagBusiness diag = new DiagBusiness();
            return diag.StartDiag(selectedModuleTokens);
        }

        [EntityAttribute.UACMethod()]
        public void PostponeHWScan(string minutes)
        {
            // Minutes arrive as text and are parsed with the current culture; a non-numeric value
            // throws before any task is created. Example: "30" at 14:00 schedules a single run at
            // 14:30.
            DateTime newSchedule = DateTime.Now.AddMinutes(Convert.ToDouble(minutes));
            // Frequency None makes this a one-off run at the postponed time rather than a
            // recurring schedule.
            Task.CreateHWSchedule(ScheduleFrequency.None, newSchedule, true);
        }

        [EntityAttribute.UACMethod()]
        public void CreateHWSchedule(string frequency, string startDateTime)
        {
            // The string must hold the numeric value of the enum; a non-integer throws
            // FormatException.
            ScheduleFrequency freq = (ScheduleFrequency)Convert.ToInt32(frequency);

            // Values outside None (exclusive) to Montly (inclusive) are ignored silently, so no
            // task is created for None or unknown codes.
            if (freq > ScheduleFrequency.None && freq <= ScheduleFrequency.Montly)
                Task.CreateHWSchedule(freq, startDateTime);
        }

        [EntityAttribute.UACMethod()]
        public void RemoveHardwareScanTask()
        {
            // Both the regular and the postponed task are removed so no pending scan survives.
            Task.RemoveTask(LORRILIA_HARDWARE_SCAN, Task.PATH_FOLDER);
            Task.RemoveTask(LORRILIA_HARDWARE_SCAN + "Postpone", Task.PATH_FOLDER);
        }

        /// <summary>
        /// Obtém o Alerta do diagnóstico de Hardware
        /// </summary>
        public Alert GetHardwareScanAlertInfo()
        {
            Alert alert;
            
            DiagBusiness hardwareScanBusiness = new DiagBusiness();
            alert = hardwareScanBusiness.GetAlert();

            // Same pattern as the device manager: an invalid result clears the
            // "DiagnosticPerformance" alert instead of leaving a stale one.
            if (hardwareScanBusiness.IsValid())
                StaticFields.UpdateAlert(hardwareScanBusiness.GetHWScanMainAlert(StaticFields.AlertsXML, alert), "DiagnosticPerformance");
            else
                StaticFields.UpdateAlert(null, "DiagnosticPerformance");

            return alert;
        }

        /// <summary>
        /// Obtém a informação do hardware e dos dispositivos a respeito de falhas previsíveis caso aconteça.
        /// </summary>
        /// <returns>Objeto contendo a informação do diagnóstico preditivo básico</returns>
        public PredictiveInfo GetPredictiveInfo()
        {
            PredictiveInfo predictive;
            PredictiveBusiness pb = new PredictiveBusiness();
            predictive = pb.GetInformation();
            
            // An invalid result clears the "PredictivePerformance" alert with null; the info
            // object is returned regardless.
            if (pb.IsValid())
                StaticFields.UpdateAlert(pb.GetMainAlert(StaticFields.AlertsXML, predictive), "PredictivePerformance");
            else
                StaticFields.UpdateAlert(null, "PredictivePerformance");
            
            return predictive;
        }
    }
}

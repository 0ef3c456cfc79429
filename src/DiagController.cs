using Business;
using Entity;
using System;
using System.Collections.Generic;

namespace RenvoVel
{
    public class DiagController
    {
        /// <summary>
        /// Always reports true; it makes no check of any service.
        /// </summary>
        public bool ServiceRunning()
        {
            return true;
        }


        public List<DiagnosticModule> GetDiagInfo()
        {
            DiagBusiness diag = new DiagBusiness();
            return diag.GetInformation();
        }

        /// <summary>
        /// Obtém os módulos de diagnóstico
        /// </summary>
        /// <returns>Retorna uma lista com os módulos de diagnóstico</returns>
        public static List<Dictionary<string, string>> GetModules()
        {
            DiagBusiness diag = new DiagBusiness();
            // Business entities are flattened into string dictionaries for the caller.
            return Util.ConvertToListDictionary<DiagnosticModule>(diag.GetModules());
        }

        /// <summary>
        /// Obtém os dispositivos do módulo
        /// </summary>
        /// <param name="module">Nome do módulo</param>
        /// <returns>Lista de dispositivops no formato de Dictionary</returns>
        public static List<Dictionary<string, string>> GetDevices(string module)
        {
            DiagBusiness diag = new DiagBusiness();
            return Util.ConvertToListDictionary<DiagnosticDevice>(diag.GetDevices(module));
        }

        /// <summary>
        /// Obtém os testes do módulo
        /// </summary>
        /// <param name="moduleToken">Token do módulo</param>
        /// <returns>Retorna lista com os testes no formato de Dictionary</returns>
        public static List<Dictionary<string, string>> GetTests(string moduleToken)
        {
            DiagBusiness diag = new DiagBusiness();
            return Util.ConvertToListDictionary<DiagnosticTest>(diag.GetTests(moduleToken));
        }

        /// <summary>
        /// Captura todos os testes
        /// </summary>
        /// <returns>Lista com os testes no formato de Dictionary</returns>
        public static List<Dictionary<string, string>> GetAllTests()
        {
            DiagBusiness diag = new DiagBusiness();
            return Util.ConvertToListDictionary<DiagnosticTest>(diag.GetAllTests());
        }

        /// <summary>
        /// Captura todos os dispositivos
        /// </summary>
        /// <returns>Lista com os dispositivos no formato Dictionary</returns>
        public static List<Dictionary<string, string>> GetAllDevices()
        {
            DiagBusiness diag = new DiagBusiness();
            return Util.ConvertToListDictionary<DiagnosticDevice>(diag.GetAllDevices());
        }

        /// <summary>
        /// Executa os diagnósticos selecionados
        /// </summary>
        /// <param name="selectedModuleTokens">Lista com os módulos a serem executados</param>
        public void RunDiag(string selectedModuleTokens)
        {
            DiagBusiness diag = new DiagBusiness();
            diag.RunDiag(selectedModuleTokens);
        }

        /// <summary>
        /// Returns the business layer's result code unchanged.
        /// </summary>
        public int RunDiagAfterConnected(string selectedModuleTokens)
        {
            return new DiagBusiness().RunDiagAfterConnected(selectedModuleTokens);
        }

        public void ReleaseDiagResources()
        {
            new DiagBusiness().ReleaseDiagResources();
        }

        /// <summary>
        /// Interrompe os diagnósticos
        /// </summary>
        public static void StopDiag()
        {
            DiagBusiness diag = new DiagBusiness();
            diag.StopDiag();
        }

        /// <summary>
        /// Unlike StopDiag, every exception is swallowed, so callers get no signal that stopping
        /// failed.
        /// </summary>
        public static void TryStopDiag()
        {
            try
            {
                new DiagBusiness().StopDiag();
            }
            catch (Exception) { }
        }

        public static void RunHardwareScan()
        {
            new DiagBusiness().RunHardwareScan();
        }
    }
}

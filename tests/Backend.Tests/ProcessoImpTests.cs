/*
 * Drives ProcessoImp's import path through one instance that takes three interface lines in turn:
 * insert (I), update (A) and delete (D). After each change, a second instance keyed by
 * establishment and process number reads the row back with Localizar. The order matters, because
 * the update and the delete act on the row the insert created. The final check queries the table
 * directly to show the row is gone.
 */
using System;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class ProcessoImpTests
  {
    // A line in the layout that ProcessoImp.IncluiDados reads (establishment 7E1, process 7PROC-01).
    static string Linha(int CodDespachante, int CodFabricante, int CodExportador, int NumPedido, int CodItiner)
    {
      // Each code is zero-padded to ten digits and the process number is padded to twelve, so 7001
      // becomes 0000007001 and the whole line is 3 + 12 + 5 × 10 = 65 characters.
      return "7E1" + "7PROC-01".PadRight(12) + CodDespachante.ToString("D10") + CodFabricante.ToString("D10")
        + CodExportador.ToString("D10") + NumPedido.ToString("D10") + CodItiner.ToString("D10");
    }

    [Fact]
    public void ImportaAlteraEExclui()
    {
      ProcessoImp Processo = new ProcessoImp();
      // The assertion message is the first entry in Erro, if there is one, so a failed import
      // reports its reason.
      Assert.True(Processo.IncluiDados(Teste.Linha("I", Linha(7001, 7002, 7003, 700004, 75)), Teste.Banco), Processo.Erro.Count > 0 ? Processo.Erro[0].ToString() : "");

      ProcessoImp Lido = new ProcessoImp { CodEstabel = "7E1", NrProcImp = "7PROC-01" };
      Assert.True(Lido.Localizar(Teste.Banco), Lido.Erro.Count > 0 ? Lido.Erro[0].ToString() : "");
      Assert.Equal((7001, 7002, 7003, 700004, 75), (Lido.CodDespachante, Lido.CodFabricante, Lido.CodExportador, Lido.NumPedido, Lido.CodItiner));

      Assert.True(Processo.IncluiDados(Teste.Linha("A", Linha(7011, 7012, 7013, 700014, 76)), Teste.Banco), Processo.Erro.Count > 0 ? Processo.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((7011, 7012, 7013, 700014, 76), (Lido.CodDespachante, Lido.CodFabricante, Lido.CodExportador, Lido.NumPedido, Lido.CodItiner));

      // The delete line keeps the same establishment and process prefix but zeros every data
      // field.
      Assert.True(Processo.IncluiDados(Teste.Linha("D", Linha(0, 0, 0, 0, 0)), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_processo_imp WHERE CodEstabel='7E1' AND NrProcImp='7PROC-01'").Rows);
    }
  }
}

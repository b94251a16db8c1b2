using System;
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class HistoricoProcImpTests
  {
    // A line in the layout that HistoricoProcImp.IncluiDados reads.
    static string Linha(int PtoContr, string Previsao, string Efetiva)
    {
      // The key is establishment 401 (3 chars), PI4001 padded to 12, then itinerary and sequence
      // as 10 digits each. After it come PtoContr as 10 digits (41 gives 0000000041) and the two
      // dd/MM/yyyy dates, 65 characters in all.
      return "401" + "PI4001".PadRight(12) + 4001.ToString("D10") + 1.ToString("D10") + PtoContr.ToString("D10")
        + Previsao + Efetiva;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      HistoricoProcImp Hist = new HistoricoProcImp();
      Assert.True(Hist.IncluiDados(Teste.Linha("I", Linha(41, "10/03/2026", "12/03/2026")), Teste.Banco), Hist.Erro.Count > 0 ? Hist.Erro[0].ToString() : "");

      HistoricoProcImp Lido = new HistoricoProcImp { CodEstabel = "401", NrProcImp = "PI4001", CodItiner = 4001, Sequencia = 1 };
      Assert.True(Lido.Localizar(Teste.Banco));
      // 10/03/2026 reads back as 10 March, so the dates are parsed day first.
      Assert.Equal((41, new DateTime(2026, 3, 10), new DateTime(2026, 3, 12)), (Lido.CodPtoContr, Lido.DtUltPrevisao, Lido.DtEfetiva));

      Assert.True(Hist.IncluiDados(Teste.Linha("A", Linha(4202, "20/04/2026", "25/04/2026")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((4202, new DateTime(2026, 4, 20), new DateTime(2026, 4, 25)), (Lido.CodPtoContr, Lido.DtUltPrevisao, Lido.DtEfetiva));

      // A date before 1990 is moved to 2000 by an update as by an insert.
      Assert.True(Hist.IncluiDados(Teste.Linha("A", Linha(4202, "20/04/1985", "25/04/2026")), Teste.Banco), Hist.Erro.Count > 0 ? Hist.Erro[0].ToString() : "");
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal(new DateTime(2000, 4, 20), Lido.DtUltPrevisao);

      DataTable Achados = new HistoricoProcImp().Pesquisa("401", "PI4001", 4001, 1, Teste.Banco).Tables[0];
      Assert.Equal(4202, Assert.Single(Achados.Select())["CodPtoContr"]);

      Assert.True(Hist.IncluiDados(Teste.Linha("D", Linha(0, "", "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_historico_proc_imp WHERE CodEstabel='401' AND NrProcImp='PI4001'").Rows);
    }
  }
}

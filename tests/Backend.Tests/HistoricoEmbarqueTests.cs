/*
 * Imports one HistoricoEmbarque entry under a four-part key and replaces its forecast date,
 * control point and effective date with an A line. It then searches for the entry and deletes it
 * with a D line.
 */
using System;
using System.Data;
using Tabelas;
using Xunit;

namespace Backend.Tests
{
  public class HistoricoEmbarqueTests
  {
    // A line in the layout that HistoricoEmbarque.IncluiDados reads.
    static string Linha(string Embarque, string Previsao, int PtoContr, string Efetiva)
    {
      // The establishment "41" is fixed and the shipment is padded to 12. Route 4001 becomes
      // "004001" and sequence 1 becomes "001", followed by the forecast date, the control point as
      // ten digits and the effective date. A control point of 41 becomes "0000000041".
      return "41" + Embarque.PadRight(12) + 4001.ToString("D6") + 1.ToString("D3") + Previsao
        + PtoContr.ToString("D10") + Efetiva;
    }

    [Fact]
    public void ImportaAlteraPesquisaEExclui()
    {
      HistoricoEmbarque Hist = new HistoricoEmbarque();
      Assert.True(Hist.IncluiDados(Teste.Linha("I", Linha("EMB4001", "10/03/2026", 41, "12/03/2026")), Teste.Banco), Hist.Erro.Count > 0 ? Hist.Erro[0].ToString() : "");

      HistoricoEmbarque Lido = new HistoricoEmbarque { CodEstabel = "41", Embarq = "EMB4001", CodItiner = 4001, Sequencia = 1 };
      Assert.True(Lido.Localizar(Teste.Banco));
      // Both ten-character dd/MM/yyyy texts come back as dates.
      Assert.Equal((new DateTime(2026, 3, 10), 41, new DateTime(2026, 3, 12)), (Lido.DtUltPrevisao, Lido.CodPtoContr, Lido.DtEfetiva));

      Assert.True(Hist.IncluiDados(Teste.Linha("A", Linha("EMB4001", "20/04/2026", 4202, "25/04/2026")), Teste.Banco));
      Assert.True(Lido.Localizar(Teste.Banco));
      Assert.Equal((new DateTime(2026, 4, 20), 4202, new DateTime(2026, 4, 25)), (Lido.DtUltPrevisao, Lido.CodPtoContr, Lido.DtEfetiva));

      // Pesquisa's arguments run establishment, shipment, sequence and route, which is not the
      // order used on the line.
      DataTable Achados = new HistoricoEmbarque().Pesquisa("41", "EMB4001", 1, 4001, Teste.Banco).Tables[0];
      Assert.Equal(4202, Assert.Single(Achados.Select())["CodPtoContr"]);

      // The D line leaves both dates empty and the control point zero, and the key fields alone
      // still name the row to delete.
      Assert.True(Hist.IncluiDados(Teste.Linha("D", Linha("EMB4001", "", 0, "")), Teste.Banco));
      Assert.Empty(Teste.Consulta("SELECT * FROM ldp_historico_embarque WHERE codEstabel='41' AND embarque='EMB4001'").Rows);
    }
  }
}

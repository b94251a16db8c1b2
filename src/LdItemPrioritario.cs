/*
 * Manages rows of ldp_ld_item_prioritario identified by item code, year, month and CodRmv
 * together; every lookup, insert, update and delete matches on all four values. Localizar,
 * Pesquisa and Validar build their WHERE clauses as text, while Incluir, Modificar and Excluir
 * send the four values as parameters. IncluiDados reads the key from a fixed-width line, deletes
 * on "D", and otherwise looks the row up and inserts it when missing. The DataSet filled by the
 * lookups is what Validar checks before Modificar, and messages gather in Erro.
 */
using System;
using System.Collections;
using System.Data;
using dba;

namespace Tabelas
{
    public class LdItemPrioritario
    {
        private string Sql = "";
        private DbAcesso dbAcess = new DbAcesso();
        /// <summary>
        /// Last result of Localizar or Pesquisa; Validar("mod") needs a table with a row here, and
        /// CarregaAtributos reads its first row.
        /// </summary>
        private DataSet DsLdItemPrioritario = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();

        /// <summary>
        /// Validar first queries for the same four-value key and stops with "LdItemPrioritario ja
        /// cadastrado" when a row exists.
        /// </summary>
        public bool Incluir(string Banco)
        {
            Erros.Clear();
            if (Validar("add", Banco) == false)
            {
                return false;
            }

            Sql = "INSERT INTO ldp_ld_item_prioritario (ItCodigo, Ano, Mes, CodRmv)" +
                  "      VALUES                 (@ItCodigo,@Ano,@Mes,@CodRmv) ";
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@Ano", Ano);
            dbAcess.addParam("@Mes", Mes);
            dbAcess.addParam("@CodRmv", CodRmv);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdItemPrioritario.Incluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// incluir

        /// <summary>
        /// Validar requires a prior lookup on this instance that found a row; the statement then
        /// matches the current four properties, not necessarily the values that lookup used.
        /// </summary>
        public bool Modificar(string Banco)
        {
            Erros.Clear();
            if (Validar("mod", Banco) == false)
            {
                return false;
            }
            // Every column is in the key, so the SET writes back the value that the WHERE matched.
            Sql = "UPDATE ldp_ld_item_prioritario SET CodRmv=@CodRmv WHERE ItCodigo=@ItCodigo AND Ano=@Ano AND Mes=@Mes AND CodRmv=@CodRmv";
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@Ano", Ano);
            dbAcess.addParam("@Mes", Mes);
            dbAcess.addParam("@CodRmv", CodRmv);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdItemPrioritario.Modificar: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Modificar

        /// <summary>
        /// Removes only the row matching all four values; Validar has no checks for "del", so no
        /// match still returns true unless DbAcesso reports an error.
        /// </summary>
        public bool Excluir(string Banco)
        {
            Erros.Clear();
            if (Validar("del", Banco) == false)
            {
                return false;
            }

            Sql = " DELETE FROM ldp_ld_item_prioritario " +
                  " WHERE ItCodigo=@ItCodigo AND Ano=@Ano AND Mes=@Mes AND CodRmv=@CodRmv";
            dbAcess.addParam("@ItCodigo", ItCodigo);
            dbAcess.addParam("@Ano", Ano);
            dbAcess.addParam("@Mes", Mes);
            dbAcess.addParam("@CodRmv", CodRmv);
            dbAcess.execQueryUpdate(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdItemPrioritario.Excluir: " + dbAcess.Erros[0]);
                return false;
            }
            return true;
        }// Excluir

        /// <summary>
        /// "mod" checks the cached lookup, "add" queries for the key, and any other status passes
        /// unchecked.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            Erros.Clear();
            if (Status == "mod")
            {
                if (DsLdItemPrioritario.Tables.Count == 0)
                {
                    Erros.Add("LdItemPrioritario.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (DsLdItemPrioritario.Tables[0].Rows.Count == 0)
                {
                    Erros.Add("LdItemPrioritario.Validar: LdItemPrioritario nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet ds = new DataSet();
                // Ints go in unquoted and the item code quoted with single quotes doubled: item
                // AB'1, Ano 7, Mes 3, CodRmv 12 gives "WHERE ItCodigo='AB''1' AND Ano=7 AND Mes=3
                // AND CodRmv=12".
                Sql =
                "SELECT ItCodigo, Ano, Mes, CodRmv " +
                "  FROM ldp_ld_item_prioritario " +
                " WHERE ItCodigo='" + ItCodigo.Replace("'", "''") + "' AND Ano=" + Ano + " AND Mes=" + Mes + " AND CodRmv=" + CodRmv + " ";
                ds = dbAcess.execSql(Sql, Banco);


                if (dbAcess.Erros.Count > 0)
                {
                    Erros.AddRange(dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    Erros.Add("LdItemPrioritario.Validar: LdItemPrioritario ja cadastrado");
                    return false;
                }
            }
            return true;
        }//validar

        /// <summary>
        /// Searches by its arguments rather than the properties and does not load them, but it
        /// replaces the cached DataSet, so a following Modificar validates against this result.
        /// </summary>
        public DataSet Pesquisa(string itCodigo, int ano, int mes, int codRmv, string Banco)
        {
            Erros.Clear();
            Sql =
            "SELECT ItCodigo, Ano, Mes, CodRmv " +
            "  FROM ldp_ld_item_prioritario " +
            " WHERE ItCodigo='" + itCodigo.Replace("'", "''") + "' AND Ano=" + ano + " AND Mes=" + mes + " AND CodRmv=" + codRmv + " ";
            DsLdItemPrioritario = dbAcess.execSql(Sql, Banco);
            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdItemPrioritario.Pesquisar: " + dbAcess.Erros[0]);
                return null;
            }
            return DsLdItemPrioritario;
        }// Pesquisa

        /// <summary>
        /// Searches by the current four properties; on a found row CarregaAtributos reloads them
        /// from the stored row, and false means a database error or no match.
        /// </summary>
        public bool Localizar(string Banco)
        {
            DsLdItemPrioritario = new DataSet();
            Erros.Clear();
            Sql =
            "SELECT * " +
            "  FROM ldp_ld_item_prioritario " +
            " WHERE ItCodigo='" + ItCodigo.Replace("'", "''") + "' AND Ano=" + Ano + " AND Mes=" + Mes + " AND CodRmv=" + CodRmv + " ";
            DsLdItemPrioritario = dbAcess.execSql(Sql, Banco);

            if (dbAcess.Erros.Count > 0)
            {
                Erros.Add("LdItemPrioritario.Localizar: " + dbAcess.Erros[0]);
                return false;
            }
            if (CarregaAtributos() == false)
            {
                return false;
            }
            return true;
        }// Localizar

        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool existe = false;

            // Fixed-width layout of Dados: 0-5 item code (6 chars), 6-15 year, 16-25 month, 26-35
            // CodRmv (10 chars each). A line shorter than 36 chars is reported in Erro.
            try
            {
                ItCodigo = Funcoes.getString(drDados["Dados"].ToString().Substring(0, 6));
                Ano = Funcoes.getInt(drDados["Dados"].ToString().Substring(6, 10));
                Mes = Funcoes.getInt(drDados["Dados"].ToString().Substring(16, 10));
                CodRmv = Funcoes.getInt(drDados["Dados"].ToString().Substring(26, 10));
            }
            catch (Exception e)
            {
                Erro.Clear();
                Erro.Add("LdItemPrioritario.IncluiDados: " + e.Message.ToString());
                return false;
            }

            // A delete matches all four parsed values, so a line whose month differs from the
            // stored row removes nothing.
            if (drDados["Operacao"].ToString() == "D")
            {
                if (Excluir(Banco) == false)
                {
                    return false;
                }
                return true;
            }

            // A failed Localizar only means "not found" and sends the line to Incluir.
            if (Localizar(Banco))
            {
                existe = true;
            }

            // For an existing row the update leaves its values as they are, so a non-delete line
            // ends with the row present, whether it was inserted or already there.
            if (existe == false)
            {
                if (Incluir(Banco) == false)
                {
                    return false;
                }
            }
            else
            {
                if (Modificar(Banco) == false)
                {
                    return false;
                }
            }
            return true;
        }// IncluiDados


        /// <summary>
        /// Year, month and CodRmv start at 0 until IncluiDados, CarregaAtributos or a caller sets
        /// them.
        /// </summary>
        private int _Ano = 0;
        public int Ano
        {
            get { return _Ano; }
            set { _Ano = value; }
        }

        private int _Mes = 0;
        public int Mes
        {
            get { return _Mes; }
            set { _Mes = value; }
        }

        private int _CodRmv = 0;
        public int CodRmv
        {
            get { return _CodRmv; }
            set { _CodRmv = value; }
        }
        private string _ItCodigo = "";
        public string ItCodigo
        {
            get { return _ItCodigo; }
            set { _ItCodigo = value; }
        }

        /// <summary>
        /// Returns the same list instance; assigning a new list makes later messages go into the
        /// caller's list.
        /// </summary>
        public ArrayList Erro
        {
            get { return Erros; }
            set { Erros = value; }
        }
        /// <summary>
        /// Overwrites all four properties from the first row only; a conversion error is caught and
        /// returned as false, while properties assigned before it keep their new values.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (DsLdItemPrioritario.Tables.Count == 0)
            {
                Erros.Add("LdItemPrioritario.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (DsLdItemPrioritario.Tables[0].Rows.Count == 0)
            {
                Erros.Add("LdItemPrioritario.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                ItCodigo = Funcoes.getString(DsLdItemPrioritario.Tables[0].Rows[0]["ItCodigo"]);
                Ano = Funcoes.getInt(DsLdItemPrioritario.Tables[0].Rows[0]["Ano"]);
                Mes = Funcoes.getInt(DsLdItemPrioritario.Tables[0].Rows[0]["Mes"]);
                CodRmv = Funcoes.getInt(DsLdItemPrioritario.Tables[0].Rows[0]["CodRmv"]);
            }
            catch (Exception e)
            {
                Erros.Add("LdExtRepres.CarregaAtributos: " + e.Message);
                return false;
            }
            return true;
        }

    } // LdItemPrioritario
}// Tabelas

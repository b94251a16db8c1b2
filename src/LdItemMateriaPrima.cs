/*
 * Maintains rows of ldp_ld_item_materia_prima, each a pair of item codes ItCodigoOrig and
 * ItCodigoMat, from fixed-width import records. IncluiDados cuts both codes out of Dados, then
 * deletes the pair for operation D, or else calls Localizar followed by Incluir or Modificar.
 * Localizar and Pesquisa store their query result in the shared DsLdItemMateriaPrima, which
 * Validar later checks in the mod case. Incluir and Excluir send parameterized commands through
 * the shared DbAcesso. Failures return false or null and leave prefixed messages in Erros.
 */
namespace Tabelas
{
    using dba;
    using System;
    using System.Collections;
    using System.Data;
    using System.Runtime.CompilerServices;
    using Util;

    public class LdItemMateriaPrima
    {
        private string _ItCodigoMat = "";
        private string _ItCodigoOrig = "";
        /// <summary>
        /// Shared by every query and command of this instance; its Erros list is checked after each
        /// call.
        /// </summary>
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Last result of Localizar or Pesquisa; Modificar, through the mod branch of Validar,
        /// depends on it holding a row.
        /// </summary>
        private DataSet DsLdItemMateriaPrima = new DataSet();
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();
        private string Sql = "";

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal; a'b becomes a''b.
        /// </summary>
        private static string TextoSql(string valor)
        {
            return valor.Replace("'", "''");
        }

        /// <summary>
        /// Reads both codes from the first row of the first table back into the properties and
        /// ignores any further rows. No table, no row or a failing column read adds a message and
        /// returns false.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (this.DsLdItemMateriaPrima.Tables.Count == 0)
            {
                this.Erros.Add("LdItemMateriaPrima.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (this.DsLdItemMateriaPrima.Tables[0].Rows.Count == 0)
            {
                this.Erros.Add("LdItemMateriaPrima.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                this.ItCodigoOrig = this.Funcoes.getString(this.DsLdItemMateriaPrima.Tables[0].Rows[0]["ItCodigoOrig"]);
                this.ItCodigoMat = this.Funcoes.getString(this.DsLdItemMateriaPrima.Tables[0].Rows[0]["ItCodigoMat"]);
            }
            catch (Exception exception)
            {
                this.Erros.Add("LdItemMateriaPrima.CarregaAtributos: " + exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the row for the current pair. Validar has no del branch, so the delete runs
        /// without an existence check.
        /// </summary>
        public bool Excluir(string Banco)
        {
            this.Erros.Clear();
            if (!this.Validar("del", Banco))
            {
                return false;
            }
            // Parameters must be registered on dbAcess before execQueryUpdate so the placeholders
            // can be bound.
            this.dbAcess.addParam("@ItCodigoOrig", this.ItCodigoOrig);
            this.dbAcess.addParam("@ItCodigoMat", this.ItCodigoMat);
            this.Sql = " DELETE FROM ldp_ld_item_materia_prima " +
                " WHERE ItCodigoOrig=@ItCodigoOrig " +
                "   AND ItCodigoMat=@ItCodigoMat";
            this.dbAcess.execQueryUpdate(this.Sql, Banco);
            // Only the first dbAcess error is reported.
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("LdItemMateriaPrima.Excluir: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the current pair once the add branch of Validar finds no matching row; a
        /// duplicate returns false with a message.
        /// </summary>
        public bool Incluir(string Banco)
        {
            this.Erros.Clear();
            if (!this.Validar("add", Banco))
            {
                return false;
            }
            this.dbAcess.addParam("@ItCodigoOrig", this.ItCodigoOrig);
            this.dbAcess.addParam("@ItCodigoMat", this.ItCodigoMat);
            this.Sql = "INSERT INTO ldp_ld_item_materia_prima " +
                "(ItCodigoOrig, ItCodigoMat) " +
                " VALUES " +
                "(@ItCodigoOrig,@ItCodigoMat) ";
            this.dbAcess.execQueryUpdate(this.Sql, Banco);
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("LdItemMateriaPrima.Incluir: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs only the mod branch of Validar. It is true when the last Localizar or Pesquisa left
        /// at least one row, false otherwise, and it sends no statement of its own.
        /// </summary>
        public bool Modificar(string Banco)
        {
            this.Erros.Clear();
            if (!this.Validar("mod", Banco))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Queries by the given codes rather than the properties and stores the result in
        /// DsLdItemMateriaPrima, so a following Modificar sees it; the properties are not reloaded.
        /// Returns null on a query error, otherwise the DataSet, which may hold zero rows.
        /// </summary>
        public DataSet Pesquisa(string itCodigoOrig, string itCodigoMat, string Banco)
        {
            this.Erros.Clear();
            this.Sql = "SELECT ItCodigoOrig,ItCodigoMat " +
                " FROM ldp_ld_item_materia_prima " +
                " WHERE ItCodigoOrig='"+TextoSql(itCodigoOrig)+"' " +
                "   AND ItCodigoMat= '"+TextoSql(itCodigoMat)+"' ";
            this.DsLdItemMateriaPrima = this.dbAcess.execSql(this.Sql, Banco);
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("LdItemMateriaPrima.Pesquisar: " + this.dbAcess.Erros[0].ToString());
                return null;
            }
            return this.DsLdItemMateriaPrima;
        }

        /// <summary>
        /// Status mod needs a stored DataSet with at least one row. Status add fails when a SELECT
        /// on both current codes returns any row. Every other status passes after clearing Erros.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            this.Erros.Clear();
            if (Status == "mod")
            {
                if (this.DsLdItemMateriaPrima.Tables.Count == 0)
                {
                    this.Erros.Add("LdItemMateriaPrima.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (this.DsLdItemMateriaPrima.Tables[0].Rows.Count == 0)
                {
                    this.Erros.Add("LdItemMateriaPrima.Validar: LdItemMateriaPrima nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet ds = new DataSet();
                this.Sql = "SELECT ItCodigoOrig,ItCodigoMat " +
                    " FROM ldp_ld_item_materia_prima " +
                    " WHERE ItCodigoOrig='" + TextoSql(ItCodigoOrig) + "' " +
                    "   AND ItCodigoMat= '" + TextoSql(ItCodigoMat) + "' ";
                // On success Tables[0] is read directly, so an error-free execSql is expected to
                // return at least one table.
                ds = this.dbAcess.execSql(this.Sql, Banco);
                if (this.dbAcess.Erros.Count > 0)
                {
                    // All dbAcess errors are copied, not just the first.
                    this.Erros.AddRange(this.dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.Erros.Add("LdItemMateriaPrima.Validar: LdItemMateriaPrima ja cadastrado");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies one import record: Operacao D deletes the pair, and any other value inserts it
        /// when absent or runs Modificar when present. Returns false when parsing or the chosen
        /// step fails.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Existe = false;
            try
            {
                // Dados is fixed width: characters 0 to 15 hold ItCodigoOrig and 16 to 31 hold
                // ItCodigoMat, each passed through Funcoes.getString. A 32-character Dados
                // ABCDEFGHIJKLMNOPQRSTUVWXYZ012345 splits into ABCDEFGHIJKLMNOP and
                // QRSTUVWXYZ012345. Fewer than 32 characters makes Substring throw into the catch.
                this.ItCodigoOrig = this.Funcoes.getString(drDados["Dados"].ToString().Substring(0, 16));
                this.ItCodigoMat = this.Funcoes.getString(drDados["Dados"].ToString().Substring(16, 16));
            }
            catch (Exception exception)
            {
                this.Erro.Clear();
                this.Erro.Add("LdItemMateriaPrima.IncluiDados: " + exception.Message);
                return false;
            }
            if (drDados["Operacao"].ToString() == "D")
            {
                 if(!this.Excluir(Banco))
                    return false;
            }   
            else
            {
                // A failed Localizar, from either no row or a query error, counts as not existing
                // and leads to Incluir, which clears those errors.
                if (this.Localizar(Banco))
                {
                    Existe = true;
                }
                if (!Existe)
                {
                    if (!this.Incluir(Banco))
                    {
                        return false;
                    }
                }
                else
                {
                    // After a successful Localizar the DataSet holds a row, so this check passes.
                    if (!this.Modificar(Banco))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Replaces DsLdItemMateriaPrima with the rows for the current pair and reloads the
        /// properties from the first one. Returns false on a query error or when nothing matches.
        /// </summary>
        public bool Localizar(string Banco)
        {
            this.DsLdItemMateriaPrima = new DataSet();
            this.Erros.Clear();
            this.Sql = "SELECT ItCodigoOrig,ItCodigoMat " +
                " FROM ldp_ld_item_materia_prima " +
                " WHERE ItCodigoOrig='" + TextoSql(ItCodigoOrig) + "' " +
                "   AND ItCodigoMat= '" + TextoSql(ItCodigoMat) + "' ";
            this.DsLdItemMateriaPrima = this.dbAcess.execSql(this.Sql, Banco);
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("LdItemMateriaPrima.Localizar: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            if (!this.CarregaAtributos())
            {
                return false;
            }
            return true;
        }

        public string ItCodigoMat
        {
            get
            {
                return this._ItCodigoMat;
            }
            set
            {
                this._ItCodigoMat = value;
            }
        }

        public string ItCodigoOrig
        {
            get
            {
                return this._ItCodigoOrig;
            }
            set
            {
                this._ItCodigoOrig = value;
            }
        }

        /// <summary>
        /// Exposes the same list as Erros, and assigning replaces the list that every method
        /// appends to.
        /// </summary>
        public System.Collections.ArrayList Erro
        {
            get
            {
                return this.Erros;
            }
            set
            {
                this.Erros = value;
            }
        }
    }
}

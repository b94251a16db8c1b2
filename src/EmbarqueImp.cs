/*
 * Keeps rows of ldp_embarque_imp, keyed by the pair CodEstabel and Embarque, in line with records
 * from an import feed. IncluiDados cuts both keys out of a fixed-width Dados string. It then
 * deletes the pair, or inserts it when Localizar finds no row. Localizar fills the shared DataSet
 * and copies the first row back into the properties through CarregaAtributos, while Incluir and
 * Excluir bind the properties as parameters on the shared DbAcesso. Each bool method returns false
 * on failure and leaves a message prefixed with class and method name in Erros.
 */
namespace Tabelas
{
    using dba;
    using System;
    using System.Collections;
    using System.Data;
    using System.Runtime.CompilerServices;
    using Util;

    public class EmbarqueImp
    {
        private string _CodEstabel = "";
        private string _Embarque = "";
        /// <summary>
        /// One DbAcesso is reused for every query and command of this instance, and its Erros list
        /// is read after each call to detect failure.
        /// </summary>
        private dba.DbAcesso dbAcess = new dba.DbAcesso();
        /// <summary>
        /// Backing list for the Erro property; Excluir, Incluir, Localizar and Validar clear it
        /// first, then append prefixed messages.
        /// </summary>
        private ArrayList Erros = new ArrayList();
        private Util.Funcoes Funcoes = new Util.Funcoes();
        /// <summary>
        /// Result of the last Localizar; the mod branch of Validar inspects it.
        /// </summary>
        private DataSet DsEmbarqueImp = new DataSet();
        private string Sql = "";

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted SQL literal, e.g. a'b
        /// becomes a''b; null yields an empty string.
        /// </summary>
        private static string TextoSql(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Copies the key columns of the first row of the first table into the properties and
        /// ignores any further rows. Returns false with a message when there is no table, no row,
        /// or when a column read throws, e.g. for a missing column.
        /// </summary>
        private bool CarregaAtributos()
        {
            if (this.DsEmbarqueImp.Tables.Count == 0)
            {
                this.Erros.Add("EmbarqueImp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            if (this.DsEmbarqueImp.Tables[0].Rows.Count == 0)
            {
                this.Erros.Add("EmbarqueImp.CarregaAtributos: Nenhum registro foi encontrado");
                return false;
            }
            try
            {
                this.CodEstabel = this.Funcoes.getString(this.DsEmbarqueImp.Tables[0].Rows[0]["CodEstabel"]);
                this.Embarque = this.Funcoes.getString(this.DsEmbarqueImp.Tables[0].Rows[0]["Embarque"]);
            }
            catch (Exception exception)
            {
                this.Erros.Add("EmbarqueImp.CarregaAtributos: " + exception.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Deletes the row for the current CodEstabel and Embarque. Validar has no branch for del,
        /// so it only clears Erros and returns true, and the delete runs without an existence
        /// check.
        /// </summary>
        public bool Excluir(string Banco)
        {
            this.Erros.Clear();
            if (!this.Validar("del", Banco))
            {
                return false;
            }
            // Parameters are registered on dbAcess before the statement runs so execQueryUpdate
            // can bind @CodEstabel and @Embarque.
            this.dbAcess.addParam("@CodEstabel", this.CodEstabel);
            this.dbAcess.addParam("@Embarque", this.Embarque);
            this.Sql = " DELETE FROM ldp_embarque_imp " + 
                " WHERE CodEstabel=@CodEstabel " +
                " AND   Embarque=@Embarque ";
            this.dbAcess.execQueryUpdate(this.Sql, Banco);
            // Only the first dbAcess error is copied into Erros.
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("EmbarqueImp.Excluir: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Inserts the current pair after the add branch of Validar confirms that no matching row
        /// is stored; a duplicate stops here with a message.
        /// </summary>
        public bool Incluir(string Banco)
        {
            this.Erros.Clear();
            if (!this.Validar("add", Banco))
            {
                return false;
            }
            this.dbAcess.addParam("@CodEstabel", this.CodEstabel);
            this.dbAcess.addParam("@Embarque", this.Embarque);
            this.Sql = "INSERT INTO ldp_embarque_imp "+
                "(CodEstabel,Embarque) "+
                 "VALUES "+
                "(@CodEstabel,@Embarque) ";
            this.dbAcess.execQueryUpdate(this.Sql, Banco);
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("EmbarqueImp.Incluir: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            return true;
        }

        /// <summary>
        /// Status mod needs a DataSet with at least one row from an earlier Localizar. Status add
        /// runs a SELECT on both keys and fails when any row comes back. Any other status passes.
        /// </summary>
        private bool Validar(string Status, string Banco)
        {
            this.Erros.Clear();
            if (Status == "mod")
            {
                if (this.DsEmbarqueImp.Tables.Count == 0)
                {
                    this.Erros.Add("EmbarqueImp.Validar: O Metodo Localizar deve ser executado antes do Modificar");
                    return false;
                }
                if (this.DsEmbarqueImp.Tables[0].Rows.Count == 0)
                {
                    this.Erros.Add("EmbarqueImp.Validar: EmbarqueImp nao encontrado");
                    return false;
                }
            }
            if (Status == "add")
            {
                DataSet ds = new DataSet();
                this.Sql = "SELECT CodEstabel,Embarque "+
                    "FROM ldp_embarque_imp " +
                    " WHERE CodEstabel='"+TextoSql(CodEstabel)+"' " +
                    "   AND Embarque='"+TextoSql(this.Embarque)+"' ";
                // On success Tables[0] is read directly, so an error-free execSql is expected to
                // return at least one table.
                ds = this.dbAcess.execSql(this.Sql, Banco);
                if (this.dbAcess.Erros.Count > 0)
                {
                    // All dbAcess errors are copied here, not just the first.
                    this.Erros.AddRange(this.dbAcess.Erros);
                    return false;
                }
                if (ds.Tables[0].Rows.Count > 0)
                {
                    this.Erros.Add("EmbarqueImp.Validar: EmbarqueImp ja cadastrado");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Applies one import record: Operacao D deletes the pair, and any other value inserts it
        /// unless Localizar already finds it. Returns false when parsing, the delete or the insert
        /// fails.
        /// </summary>
        public bool IncluiDados(DataRow drDados, string Banco)
        {
            bool Existe = false;
            try
            {
                // Dados is fixed width: characters 0 to 2 hold CodEstabel and 3 to 14 hold
                // Embarque, each passed through Funcoes.getStringArquivo. For Dados
                // 001ABC123456789 the slices are 001 and ABC123456789. A Dados shorter than 15
                // characters makes Substring throw, which lands in the catch.
                this.CodEstabel = this.Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(0, 3));
                this.Embarque = this.Funcoes.getStringArquivo(drDados["Dados"].ToString().Substring(3, 12));
            }
            catch (Exception exception)
            {
                this.Erro.Clear();
                this.Erro.Add("EmbarqueImp.IncluiDados: " + exception.Message);
                return false;
            }
            if (drDados["Operacao"].ToString() == "D")
            {
                if(!this.Excluir(Banco))
                    return false;

            }
            else
            {
                // A failed Localizar, from either no row or a query error, counts as not existing,
                // and Incluir then clears those errors. An existing row is left unchanged.
                if (this.Localizar(Banco))
                {
                    Existe = true;
                }
                if (!Existe)
                {
                    if(!this.Incluir(Banco))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Looks up the row for the current keys, replaces DsEmbarqueImp with the result and
        /// reloads the properties from it. Returns false on a query error or when no row matches.
        /// </summary>
        public bool Localizar(string Banco)
        {
            this.DsEmbarqueImp.Clear();
            this.Erros.Clear();
            this.Sql = "SELECT * FROM ldp_embarque_imp " +
                " WHERE CodEstabel='"+TextoSql(CodEstabel)+"' "+
                "    AND Embarque='"+TextoSql(this.Embarque)+"' ";
            this.DsEmbarqueImp = this.dbAcess.execSql(this.Sql, Banco);
            if (this.dbAcess.Erros.Count > 0)
            {
                this.Erros.Add("EmbarqueImp.Localizar: " + this.dbAcess.Erros[0].ToString());
                return false;
            }
            if (!this.CarregaAtributos())
            {
                return false;
            }
            return true;
        }

        public string CodEstabel
        {
            get
            {
                return this._CodEstabel;
            }
            set
            {
                this._CodEstabel = value;
            }
        }

        /// <summary>
        /// Exposes the same list as Erros, and assigning replaces the list that the methods append
        /// to.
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

        public string Embarque
        {
            get
            {
                return this._Embarque;
            }
            set
            {
                this._Embarque = value;
            }
        }
    }
}
